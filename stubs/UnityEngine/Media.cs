// A plain stand-in for the engine: sound, animation, renderers, text meshes, textures, cameras and the
// drawing that only shows in the editor (which draws nothing here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Missing art: a blank placeholder, with a name.
    public class AudioClip : Object { }

    public class Texture : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;

        public void Play() => Say(clip);
        public void PlayOneShot(AudioClip clip) => Say(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Say(clip);

        void Say(AudioClip c)
        {
            if (c != null && isActiveAndEnabled) Console.WriteLine("[sound] " + c.name);
        }
    }

    // Keeps the parameters set on it.
    public class Animator : Behaviour
    {
        public float speed = 1;
        Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetTrigger(string name) => values[name] = true;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && v is bool b && b;
    }

    public class Animation : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    // An orthographic camera looking along its forward.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float k = 2 * orthographicSize / Screen.height;
            return new Ray(transform.position + transform.right * ((position.x - Screen.width / 2f) * k)
                + transform.up * ((position.y - Screen.height / 2f) * k), transform.forward);
        }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}

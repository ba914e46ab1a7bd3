/*
 * Plays the named clip, one of the clips set in the scene, on this object's AudioSource. An unknown
 * or empty name plays nothing.
 */
using UnityEngine;

public class AudioM : MonoBehaviour
{
    static AudioM instance;
    public AudioClip[] clips;
    AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    static AudioClip Find(string name)
    {
        foreach (AudioClip clip in instance.clips)
        {
            if (clip.name == name)
                return clip;
        }
        return null;
    }

    public static void PlaySound(string name)
    {
        AudioClip clip = Find(name);
        if (clip != null)
            instance.audioSource.PlayOneShot(clip);
    }

    public static void PlaySoundOnce(string name, float volume)
    {
        AudioClip clip = Find(name);
        if (clip != null)
            instance.audioSource.PlayOneShot(clip, volume);
    }

    /// <summary>
    /// Plays the clip as the source's own clip, so it cuts off the one playing before.
    /// </summary>
    public static void PlayA(string name)
    {
        AudioClip clip = Find(name);
        if (clip != null)
        {
            instance.audioSource.clip = clip;
            instance.audioSource.Play();
        }
    }
}

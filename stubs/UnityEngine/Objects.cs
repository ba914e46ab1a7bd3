// A plain stand-in for the engine: objects, game objects, components, behaviours, transforms and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Mimics engine objects. A reference counts as null once it is destroyed, game objects hold
    /// components and a transform tree, and every new object and component goes into the Engine
    /// lists that lookups and physics scan. Destroy, SetActive, AddComponent and Instantiate hand
    /// changed components to Engine, either to be destroyed later or to be refreshed. Instantiate
    /// rebuilds the hierarchy, then copies the public or SerializeField fields whose kinds Saved
    /// accepts, pointing references inside the copy at the copy's own objects.
    /// </summary>
    public class Object
    {
        internal string nm = "";
        internal bool destroyed;

        public virtual string name { get => nm; set => nm = value; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        // Outside a frame the object goes at once; inside one, at the end of the frame.
        public static void Destroy(Object o)
        {
            if (!Alive(o)) return;
            // Unity always delays Destroy until after the current update loop, but this stub
            // destroys at once when the call comes outside a frame.
            if (Engine.inFrame) Engine.doomed.Add(o);
            else Engine.Kill(o);
        }

        // Kept across scene loads; a reset of the engine ends it.
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            // Only components are scanned, so T = GameObject gives an empty array here, while
            // Unity returns the active game objects.
            foreach (Component c in Engine.comps) if (c is T t && c.Active) r.Add(t);
            return r.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, true, position, rotation);

        // Copies the object, its children and their components' serialized fields;
        // references into the copied hierarchy point to the copy's own.
        static T Clone<T>(T original, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject original works here: a component original makes src null and
            // throws a NullReferenceException below, while Unity clones the component's object and
            // returns the copied component.
            var src = original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map, null);
            copy.name = src.name + "(Clone)";
            foreach (var p in map)
                if (p.Key is Component c) CopyFields(c, p.Value, c.GetType(), map);
            if (place) copy.transform.Set(position, rotation);
            Engine.Refresh(copy.Tree());
            return copy as T;
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map, Transform parent)
        {
            var c = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
            c.transform.pos = g.transform.pos;
            c.transform.rot = g.transform.rot;
            if (parent != null) { c.transform.par = parent; parent.kids.Add(c.transform); }
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (Component k in g.components)
                if (!(k is Transform)) map[k] = c.Attach((Component)Activator.CreateInstance(k.GetType(), true));
            foreach (Transform k in g.transform.kids) CopyTree(k.gameObject, map, c.transform);
            return c;
        }

        static void CopyFields(object from, object to, Type t, Dictionary<Object, Object> map)
        {
            for (; t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Saved(f.FieldType))
                        f.SetValue(to, Copy(f.GetValue(from), map));
        }

        // The kinds of field the engine keeps in a prefab.
        static bool Saved(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsValueType && t.Assembly == typeof(Object).Assembly)
            || (t.IsArray && t.GetArrayRank() == 1 && Saved(t.GetElementType()))
            || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t));

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a)
            {
                var c = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i), map), i);
                return c;
            }
            if (v == null || !v.GetType().IsClass || v is string) return v;
            object d = RuntimeHelpers.GetUninitializedObject(v.GetType());
            CopyFields(v, d, v.GetType(), map);
            return d;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool asset, kept;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            nm = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.par == null || transform.par.gameObject.activeInHierarchy);
        internal bool IsAsset => asset || (transform.par != null && transform.par.gameObject.IsAsset);

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed) return;
            activeSelf = value;
            List<Component> tree = Tree();
            if (!value)
                foreach (Component c in tree) Engine.StopRoutines(c, false);
            Engine.Refresh(tree);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.comps.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            Engine.Refresh(new List<Component> { c });
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (Component c in components) if (c is T t && !c.destroyed) r.Add(t);
            return r.ToArray();
        }

        // The object itself first, then its children depth first.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            foreach (Component c in Tree(includeInactive)) if (c is T t) r.Add(t);
            return r.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // This stub also searches inactive parents, while Unity's GetComponentInParent skips
            // inactive objects by default.
            for (Transform t = transform; t != null; t = t.par)
                if (t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        internal List<Component> Tree(bool includeInactive = true, List<Component> r = null)
        {
            r = r ?? new List<Component>();
            if (!includeInactive && !activeSelf) return r;
            foreach (Component c in components) if (!c.destroyed) r.Add(c);
            foreach (Transform k in transform.kids.ToArray()) k.gameObject.Tree(includeInactive, r);
            return r;
        }

        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.InScene);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.tag == tag && g.InScene).ToArray();

        internal bool InScene => !destroyed && !IsAsset && activeInHierarchy;
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, live, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        // In a live scene (not an asset), not destroyed, its object active.
        internal bool Active => !destroyed && go.InScene;
        internal virtual bool On => true;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool on = true;

        public bool enabled
        {
            get => on;
            set { if (on != value) { on = value; Engine.Refresh(new List<Component> { this }); } }
        }

        internal override bool On => on;
        public bool isActiveAndEnabled => on && Active;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Console.WriteLine(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.AddInvoke(this, methodName, time, repeatRate);
    }

    // Keeps its world pose; moving or turning it carries its children along.
    public class Transform : Component
    {
        internal Vector3 pos;
        internal Quaternion rot = Quaternion.identity;
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();

        public Vector3 position { get => pos; set => Set(value, rot); }
        public Quaternion rotation { get => rot; set => Set(pos, value); }
        public Vector3 eulerAngles { get => rot.eulerAngles; set => Set(pos, Quaternion.Euler(value)); }

        public Vector3 localPosition
        {
            get => par == null ? pos : Quaternion.Inverse(par.rot) * (pos - par.pos);
            set => position = par == null ? value : par.pos + par.rot * value;
        }

        public Vector3 forward => rot * Vector3.forward;
        public Vector3 right => rot * Vector3.right;
        public Vector3 up => rot * Vector3.up;

        // A new parent keeps the world pose.
        public Transform parent
        {
            get => par;
            set { par?.kids.Remove(this); par = value; value?.kids.Add(this); }
        }

        public Transform GetChild(int index) => kids[index];

        internal void Set(Vector3 p, Quaternion q)
        {
            bool turned = q.x != rot.x || q.y != rot.y || q.z != rot.z || q.w != rot.w;
            Quaternion inv = Quaternion.Inverse(rot);
            foreach (Transform k in kids)
            {
                if (turned) k.Set(p + q * (inv * (k.pos - pos)), q * (inv * k.rot));
                else k.Set(k.pos + (p - pos), k.rot);
            }
            pos = p;
            rot = q;
        }

        public Vector3 TransformDirection(Vector3 direction) => rot * direction;
        public void Translate(float x, float y, float z, Transform relativeTo) =>
            position = pos + (relativeTo ? relativeTo.rot * new Vector3(x, y, z) : new Vector3(x, y, z));

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.pos - pos);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}

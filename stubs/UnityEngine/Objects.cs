// Stand-in for the Unity engine (4.x API): objects, components and the hierarchy, as the game's
// scripts call them. The engine itself is not rebuilt; Host.cs plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = nextId++;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && !this); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Host.Destroy(o); }

        /// <summary>Keeps the whole root object of o through scene loads.</summary>
        public static void DontDestroyOnLoad(Object o)
        {
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public bool activeSelf = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.FirstOrDefault(c => c is T && !c.destroyed);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Host.AddComponent(this, typeof(T));
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Host.AwakeNew();
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name only, unlike Unity, which also accepts a path with '/'
            // separators to reach children.
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>The oldest live active object with the tag.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no live active object carries gives null here for any string, unlike
            // Unity, which throws when the tag is not defined in its tag list.
            return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Starts the named parameterless coroutine method of this behaviour.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var method = Host.FindMethod(GetType(), methodName, 0);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(new Coroutine { owner = this, routine = routine });
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                // Keeps localPosition and localRotation as they are, so the world pose moves with
                // the new parent, unlike Unity's parent setter, which keeps the world position and
                // rotation.
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>The direct child with that name, active or not.</summary>
        public Transform Find(string childName)
        {
            // Matches direct children by exact name only, unlike Unity, which also accepts a '/'
            // path into deeper children.
            return children.FirstOrDefault(c => c.name == childName && !c.destroyed);
        }

        public IEnumerator GetEnumerator()
        {
            return children.Where(c => !c.destroyed).ToList().GetEnumerator();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return (Camera)Host.components.FirstOrDefault(c => c is Camera cam && cam.enabled
                    && c.tag == "MainCamera" && c.gameObject.activeInHierarchy);
            }
        }
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        AudioClip current;
        public bool isPlaying { get; private set; }

        /// <summary>Setting a clip stops the source.</summary>
        public AudioClip clip
        {
            get { return current; }
            set { Stop(); current = value; }
        }

        public void Play()
        {
            if (current == null) return;
            isPlaying = true;
            Host.Print("audio: play " + current.name);
        }

        public void Stop()
        {
            if (isPlaying) Host.Print("audio: stop " + current.name);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Host.Print("audio: one-shot " + (oneShot == null ? "(none)" : oneShot.name));
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Rigidbody : Component
    {
        Vector3 ownVelocity;
        public Vector3 angularVelocity;

        /// <summary>A body under another body moves with its root body's velocity.</summary>
        public Vector3 velocity
        {
            get { return Host.RootBody(transform) == this ? ownVelocity : Host.RootBody(transform).velocity; }
            set { ownVelocity = value; }
        }
    }

    /// <summary>A box collider, tested as a world-aligned box.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// Unity keeps center and size on BoxCollider, not on Collider, and turns a box with its
        /// transform, while this stub keeps its box aligned to the world axes.
        /// </summary>
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;
    }

    public class Collision
    {
        public Transform transform;
    }

    public class ExecuteInEditMode : Attribute { }
    public class SerializeField : Attribute { }
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

// Stand-in for the part of Unity 4's UnityEngine that the game's scripts call. Unity is a host
// program that no registry serves and that is not rebuilt here: these classes only let the scripts
// run as Unity runs them, driven by StandIn.Engine (Engine.cs), which plays the engine's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object reads as null, as in Unity.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a && b ? ReferenceEquals(a, b) : !a && !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation is ignored and only a GameObject can be copied; Unity also accepts a
            // component and applies the rotation.
            return Engine.Instantiate((GameObject)original, position);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isActive = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public bool active
        {
            get { return isActive; }
            set
            {
                if (isActive == value) return;
                isActive = value;
                Engine.Say(name + (value ? " shown" : " hidden"));
            }
        }

        internal bool activeInHierarchy
        {
            get { return isActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public Component[] GetComponentsInChildren(Type type)
        {
            var found = new List<Component>();
            Collect(type, found);
            return found.ToArray();
        }

        void Collect(Type type, List<Component> found)
        {
            if (!isActive) return;
            found.AddRange(components.Where(type.IsInstanceOfType));
            foreach (var child in transform.children) child.gameObject.Collect(type, found);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here; Unity throws for it.
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.required) is null) AddComponent(need.required);
            var component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy) Engine.Awake(behaviour);
            return component;
        }

        // Calls the method, whatever its visibility, on every script of this object.
        public void SendMessage(string methodName)
        {
            // Only parameterless methods of MonoBehaviours are found, so a receiver taking one
            // argument is missed, which Unity would call.
            var receivers = components.OfType<MonoBehaviour>().Where(b => Engine.Has(b, methodName)).ToList();
            if (receivers.Count == 0) Engine.Error("SendMessage " + methodName + " has no receiver on " + name);
            foreach (var receiver in receivers) Engine.Call(receiver, methodName);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public Animation animation { get { return owner.animation; } }
        public bool active { get { return owner.active; } set { owner.active = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public sealed class Coroutine
    {
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // Positions only add the parent's, with no rotation or scale, both of which Unity's
            // transform applies.
            get { return parentTransform is null ? local : parentTransform.position + local; }
            set { local = parentTransform is null ? value : value - parentTransform.position; }
        }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var world = position;
                Attach(value);
                position = world;
            }
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform is object) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent is object) newParent.children.Add(this);
        }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;

        public AnimationState this[string name] { get { return states[name]; } }

        public void Play(string animation)
        {
            // Playing takes no time and only records the clip, where Unity plays it over the
            // clip's length and returns whether it started.
            LastClip = animation;
            Engine.Say(name + ": " + animation);
        }

        // Host side: the clip last played, and the clips an object is given (the first is the
        // default clip).
        public string LastClip { get; private set; }

        public void AddClip(string clipName, float length)
        {
            states[clipName] = new AnimationState { length = length };
            if (clip is null) clip = new AnimationClip { name = clipName, length = length };
        }
    }

    public class AnimationState
    {
        public float length;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;

        public void Play() { Engine.Say(name + " played" + (pitch == 1f ? "" : " at pitch " + pitch)); }
    }

    public class GUIText : Behaviour
    {
        string shown;

        public string text
        {
            get { return shown; }
            set { shown = value; Engine.Say(name + " text: " + value); }
        }
    }

    public class GUITexture : Behaviour { }

    public class GUIStyle { }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    // Orthographic, looking straight down (-y), with the top of the screen towards +z.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var eye = transform.position;
            return new Ray(new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit, eye.y,
                eye.z + (position.y - Screen.height / 2f) / PixelsPerUnit), new Vector3(0, -1, 0));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - eye.x) * PixelsPerUnit,
                Screen.height / 2f + (position.z - eye.z) * PixelsPerUnit, eye.y - position.y);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        // The nearest active box collider that the ray crosses within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            var best = float.PositiveInfinity;
            foreach (var go in Engine.objects.Where(o => o.activeInHierarchy))
                foreach (var box in go.components.OfType<BoxCollider>())
                {
                    var c = go.transform.position + box.center;
                    float t;
                    if (Crosses(ray, c - box.size * 0.5f, c + box.size * 0.5f, out t) && t <= maxDistance && t < best)
                    {
                        best = t;
                        hitInfo = new RaycastHit { transform = go.transform };
                    }
                }
            return best <= maxDistance;
        }

        static bool Crosses(Ray ray, Vector3 low, Vector3 high, out float t)
        {
            float near = 0f, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { low.x, low.y, low.z }, hi = { high.x, high.y, high.z };
            t = 0f;
            for (var axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-9f)
                {
                    if (o[axis] < lo[axis] || o[axis] > hi[axis]) return false;
                    continue;
                }
                var t1 = (lo[axis] - o[axis]) / d[axis];
                var t2 = (hi[axis] - o[axis]) / d[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            t = near;
            return true;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    // Only translation and scale: the game rotates nothing.
    public struct Matrix4x4
    {
        internal Vector3 move, scale;
        public static Matrix4x4 identity { get { return new Matrix4x4 { scale = new Vector3(1, 1, 1) }; } }
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { move = pos, scale = s }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
        public override string ToString() { return "(" + x + ", " + y + ", " + width + "x" + height + ")"; }
    }

    // Top-left origin, as Unity's GUI.
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;

        /// <summary>
        /// The style is ignored.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

        public static bool Button(Rect position, string text)
        {
            var onScreen = new Rect(matrix.move.x + matrix.scale.x * position.x, matrix.move.y + matrix.scale.y * position.y,
                matrix.scale.x * position.width, matrix.scale.y * position.height);
            Engine.buttons.Add(new Engine.Button(text, onScreen));
            // This is true on the frame of the tap itself, where Unity's button reports a click
            // when the mouse is released over it.
            return Input.GetMouseButtonDown(0) && onScreen.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static bool tapped;
        internal static KeyCode? held;

        // Bottom-left origin, as Unity's.
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 exists, set by a tap for one frame.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
        public static bool GetKey(KeyCode key) { return held == key; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 480;
        public static int height { get; internal set; } = 800;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
    }

    public static class Debug
    {
        /// <summary>
        /// Logging goes through Engine.Say, so a log made while a scene is being built is dropped,
        /// unlike in Unity.
        /// </summary>
        public static void Log(object message) { Engine.Say("log: " + message); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) { int value; return values.TryGetValue(key, out value) ? value : 0; }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each SetInt rewrites the whole file at once, where Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            Engine.SavePrefs();
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.LoadAtEndOfFrame(Array.IndexOf(Engine.Levels, name), name); }
        public static void LoadLevel(int index) { Engine.LoadAtEndOfFrame(index, index.ToString()); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type required;
        public RequireComponent(Type requiredComponent) { required = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}

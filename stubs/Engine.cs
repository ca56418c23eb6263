// Stand-in for the Unity engine's own loop (not Unity's API): the host side that the example host
// and the tests drive. It holds the build list, runs frames of fixed game time (Start, Update,
// invokes, coroutines, OnGUI, then the end-of-frame destroys and scene load), takes a tap or a key
// for the next frame, and tells what is on screen and each thing a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    public static class Engine
    {
        public sealed class Button
        {
            public readonly string Label;
            public readonly Rect Rect;
            public Button(string label, Rect rect) { Label = label; Rect = rect; }
        }

        sealed class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public readonly Coroutine Handle = new Coroutine();
            public Coroutine WaitingOn;
            public int ResumeFrame;
            public double ResumeAt;
        }

        sealed class Invoke
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Next;
            public float Rate;
        }

        const double Slack = 1e-6;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Button> buttons = new List<Button>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<KeyValuePair<UnityEngine.Object, double>> doomed = new List<KeyValuePair<UnityEngine.Object, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingLoad, prefsFile;
        static bool building, nextTap;
        static Vector3 nextTapAt;
        static KeyCode? nextKey;
        static int frame;

        // The scene names in build order, and the callback that builds a scene's objects by name.
        public static string[] Levels = new string[0];
        public static Action<string> BuildScene = name => { };
        // Each line a player would see or hear, as it happens.
        public static Action<string> Output = line => { };
        /// <summary>
        /// Game time moves a fixed 0.02 s a frame, 50 frames a second, so "wait 1" runs 50 frames;
        /// Unity's Time.time follows real frame lengths instead.
        /// </summary>
        public const double FrameLength = 0.02;
        public static double Time { get; private set; }
        public static string LoadedLevelName { get; private set; }
        public static int LoadedLevel { get { return Array.IndexOf(Levels, LoadedLevelName); } }
        public static IEnumerable<GameObject> Objects { get { return objects; } }
        public static IReadOnlyList<Button> Buttons { get { return buttons; } }

        // Everything back to a new start: no scene, no time, no saved values (kept in memory).
        public static void Reset()
        {
            foreach (var go in objects.ToList()) Kill(go);
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            buttons.Clear();
            PlayerPrefs.values.Clear();
            prefsFile = pendingLoad = LoadedLevelName = null;
            nextTap = Input.tapped = false;
            nextKey = Input.held = null;
            Input.mousePosition = new Vector3();
            Time = frame = 0;
            SetScreen(480, 800);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // PlayerPrefs are kept in this file: read now, written on each change.
        public static string PrefsFile
        {
            get { return prefsFile; }
            set
            {
                prefsFile = value;
                PlayerPrefs.values.Clear();
                if (!File.Exists(value)) return;
                foreach (var line in File.ReadAllLines(value).Select(l => l.Split('\t')).Where(l => l.Length == 2))
                    PlayerPrefs.values[line[0]] = int.Parse(line[1]);
            }
        }

        internal static void SavePrefs()
        {
            if (prefsFile == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefsFile)));
            File.WriteAllLines(prefsFile, PlayerPrefs.values.Select(p => p.Key + "\t" + p.Value));
        }

        // Input for the next frame: a tap at a screen point with a top-left origin, or a key held.
        public static void Tap(float x, float y)
        {
            nextTap = true;
            nextTapAt = new Vector3(x, Screen.height - y, 0);
        }

        public static void Press(KeyCode key) { nextKey = key; }

        // The host loads a scene now: the old scene's objects go and the callback builds the new one.
        public static void Load(string level)
        {
            // Objects go at once and no OnDisable or OnDestroy runs, where Unity sends OnDestroy
            // to each script of an unloaded scene.
            foreach (var go in objects.ToList()) Kill(go);
            doomed.Clear();
            buttons.Clear();
            pendingLoad = null;
            LoadedLevelName = level;
            Say("scene loaded: " + level + " (" + LoadedLevel + ")");
            building = true;
            try { BuildScene(level); }
            finally { building = false; }
        }

        internal static void LoadAtEndOfFrame(int index, string asked)
        {
            if (index < 0 || index >= Levels.Length)
                Error("level '" + asked + "' is not in the build list, nothing loaded");
            else
                pendingLoad = Levels[index];
        }

        public static void Run(double seconds)
        {
            var end = Time + seconds - Slack;
            while (Time < end) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time = frame * FrameLength;
            Input.tapped = nextTap;
            if (nextTap) Input.mousePosition = nextTapAt;
            Input.held = nextKey;
            nextTap = false;
            nextKey = null;

            StartNew();
            foreach (var b in Running()) Call(b, "Update");
            foreach (var invoke in invokes.ToList())
            {
                if (!invokes.Contains(invoke) || !invoke.Owner.gameObject.activeInHierarchy || Time < invoke.Next - Slack) continue;
                invoke.Next += invoke.Rate;
                Call(invoke.Owner, invoke.Method);
            }
            // A coroutine whose object is inactive is only skipped and carries on when the object
            // is shown again; Unity stops a script's coroutines when its object is deactivated.
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.WaitingOn == null && frame >= r.ResumeFrame && Time >= r.ResumeAt - Slack
                    && r.Owner.gameObject.activeInHierarchy)
                    Step(r);
            buttons.Clear();
            // OnGUI runs once a frame, where Unity calls it for each GUI event, at least once for
            // layout and once for repaint.
            foreach (var b in Running().Where(b => Has(b, "OnGUI")))
            {
                GUI.matrix = Matrix4x4.identity;
                Call(b, "OnGUI");
            }

            foreach (var due in doomed.Where(d => d.Value <= Time + Slack).ToList())
            {
                doomed.Remove(due);
                Kill(due.Key);
            }
            if (pendingLoad != null) Load(pendingLoad);
            Input.tapped = false;
            Input.held = null;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return Behaviours().Where(b => b.started && !b.destroyed);
        }

        // Start, then Main, for every script that has not started, those they create included.
        static void StartNew()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started && !b.destroyed).ToList()).Count > 0)
                foreach (var b in fresh)
                {
                    if (!b.awoken) Awake(b);
                    b.started = true;
                    RunMessage(b, "Start");
                    RunMessage(b, "Main");
                }
        }

        internal static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
        }

        static void RunMessage(MonoBehaviour b, string message)
        {
            var routine = Call(b, message) as IEnumerator;
            if (routine != null) StartCoroutine(b, routine);
        }

        static MethodInfo Find(Type type, string name)
        {
            var key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
                methods[key] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null);
            return method;
        }

        internal static bool Has(MonoBehaviour b, string name) { return Find(b.GetType(), name) != null; }

        // Calls a message by name, whatever its visibility; what a script throws is logged, as Unity does.
        internal static object Call(MonoBehaviour b, string name)
        {
            var method = Find(b.GetType(), name);
            if (method == null) return null;
            try { return method.Invoke(b, null); }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.InnerException.Message);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { Owner = owner, Body = body };
            routines.Add(r);
            Step(r);
            return r.Handle;
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.Body.MoveNext(); }
            catch (Exception e)
            {
                Error(e.GetType().Name + " in a coroutine of " + r.Owner.GetType().Name + ": " + e.Message);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                r.Handle.done = true;
                foreach (var waiter in routines.Where(w => w.WaitingOn == r.Handle).ToList())
                {
                    waiter.WaitingOn = null;
                    Step(waiter);
                }
                return;
            }
            var wait = r.Body.Current as WaitForSeconds;
            var other = r.Body.Current as Coroutine;
            r.ResumeFrame = frame + 1;
            r.ResumeAt = wait == null ? 0 : Time + wait.seconds;
            r.WaitingOn = other != null && !other.done ? other : null;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invoke { Owner = owner, Method = method, Next = Time + time, Rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.Owner == owner && i.Method == method);
        }

        internal static void Destroy(UnityEngine.Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) doomed.Add(new KeyValuePair<UnityEngine.Object, double>(obj, Time + t));
        }

        // A GameObject goes with its children and components; a script's coroutines and invokes stop.
        static void Kill(UnityEngine.Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            var go = obj as GameObject;
            if (go is object)
            {
                foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
                foreach (var c in go.components) Stop(c);
                go.transform.Attach(null);
                objects.Remove(go);
                return;
            }
            var component = (Component)obj;
            component.owner.components.Remove(component);
            Stop(component);
        }

        static void Stop(Component c)
        {
            c.destroyed = true;
            routines.RemoveAll(r => r.Owner == c);
            invokes.RemoveAll(i => i.Owner == c);
        }

        // A copy with all components (field values copied) and children; its scripts wake and start anew.
        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            var copy = Copy(original);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (var b in copy.GetComponentsInChildren(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList())
                Awake(b);
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            var copy = new GameObject(original.name) { tag = original.tag, isActive = original.isActive };
            copy.transform.local = original.transform.local;
            // Components are copied field by field with MemberwiseClone, so a field that points
            // into the original's hierarchy still points there. Unity would point it at the
            // matching object of the copy.
            foreach (var c in original.components.Skip(1))
            {
                var twin = c.Copy();
                twin.owner = copy;
                var b = twin as MonoBehaviour;
                if (b is object) b.awoken = b.started = false;
                copy.components.Add(twin);
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject).transform.Attach(copy.transform);
            return copy;
        }

        internal static void Say(string line)
        {
            // Lines said while a scene is being built are dropped, so anything an Awake during the
            // build says never reaches Output; Unity has no such silence. Errors still go out.
            if (!building) Output(line);
        }

        internal static void Error(string line) { Output("error: " + line); }
    }
}

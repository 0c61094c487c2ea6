// Stand-in for the host side of Unity, what the editor and player do: scenes registered by index,
// prefabs, stepping time, pressing a key and delivering a contact. Only the example and the tests
// call it; nothing in src/ does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<Object> destroys = new List<Object>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static int sceneToLoad = -1;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool Quit { get; internal set; }
        public static int Scene { get; private set; } = -1;
        /// <summary>How many scenes have been loaded since the app started.</summary>
        public static int Loads { get; private set; }

        public static void Register(int index, Action build) => scenes[index] = build;

        /// <summary>A new start of the app: no scene, no time passed, the stand-ins as new.</summary>
        public static void Reset()
        {
            Clear();
            Time.steps = 0;
            Quit = false;
            Scene = sceneToLoad = -1;
            Loads = 0;
            pressed.Clear();
            CrossPlatformInputManager.axes.Clear();
            PlayGamesPlatform.activated = false;
            Social.localUser.authenticated = false;
            Advertisement.initialized = false;
            UnityPurchasing.paysNext = false;
        }

        static void Clear()
        {
            foreach (var go in objects) go.destroyed = true;
            foreach (var go in objects) foreach (var c in go.components) c.destroyed = true;
            objects = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            invokes.Clear();
            destroys.Clear();
        }

        /// <summary>Replaces the running scene with the registered scene of that index.</summary>
        public static void Load(int index)
        {
            Clear();
            Scene = index;
            Loads++;
            scenes[index]();
            foreach (var mb in behaviours.ToArray()) Wake(mb);
        }

        /// <summary>A GameObject kept out of the running scene: no callbacks, not found by tag.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>The live components of that type in the running scene, in the order they were added.</summary>
        public static IEnumerable<T> Find<T>() =>
            objects.Where(go => go.InScene && go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();

        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>Delivers a contact to both sides: OnTriggerEnter when either collider is a trigger,
        /// else OnCollisionEnter, to each collider's object and to that of its Rigidbody.</summary>
        public static void Contact(Collider a, Collider b)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Deliver(a, b, trigger);
            Deliver(b, a, trigger);
        }

        static void Deliver(Collider to, Collider other, bool trigger)
        {
            var receivers = new List<GameObject> { to.gameObject };
            for (var t = to.transform; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent<Rigidbody>() == null) continue;
                if (t.gameObject != to.gameObject) receivers.Add(t.gameObject);
                break;
            }
            foreach (var go in receivers)
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    var method = Method(mb.GetType(), trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                    if (method != null) Call(mb, method, new object[] { trigger ? other : new Collision { collider = other } });
                }
        }

        /// <summary>One fixed step: Awake and Start where due (for what they create too), FixedUpdate,
        /// physics, Update, due Invoke calls, then the deferred destroys and a scene load.</summary>
        public static void Step()
        {
            Time.steps++;
            down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
            for (int i = 0; i < behaviours.Count; i++)   // also what the Start calls create
            {
                var mb = behaviours[i];
                Wake(mb);
                if (!Live(mb) || mb.started) continue;
                mb.started = true;
                Callback(mb, "Start");
            }
            var now = behaviours.ToArray();
            foreach (var mb in now) Callback(mb, "FixedUpdate");
            foreach (var rb in Find<Rigidbody>())
            {
                rb.transform.position += rb.velocity * Time.fixedDeltaTime;
                rb.transform.eulerAngles += rb.angularVelocity * (Mathf.Rad2Deg * Time.fixedDeltaTime);
            }
            foreach (var mb in now) Callback(mb, "Update");
            foreach (var due in invokes.Where(i => i.due <= Time.time + 0.0001f).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                if (due.target) Call(due.target, Method(due.target.GetType(), due.method), null);
            }
            foreach (var obj in destroys.ToArray()) Remove(obj);
            destroys.Clear();
            down.Clear();
            if (sceneToLoad >= 0)
            {
                Load(sceneToLoad);
                sceneToLoad = -1;
            }
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c)
                c.gameObject.components.Remove(c);
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                foreach (var part in go.components) part.destroyed = true;
                foreach (var child in go.transform.children.ToArray()) Remove(child.gameObject);
            }
        }

        static bool Live(MonoBehaviour mb) => mb && mb.gameObject.InScene && mb.gameObject.activeInHierarchy;

        internal static void Wake(MonoBehaviour mb)
        {
            if (!Live(mb) || mb.awake) return;
            mb.awake = true;
            Callback(mb, "Awake");
        }

        static void Callback(MonoBehaviour mb, string name)
        {
            var method = Method(mb.GetType(), name);
            if (method != null && Live(mb)) Call(mb, method, null);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        /// <summary>An exception in a callback is printed and the step goes on, as in Unity.</summary>
        internal static void Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}

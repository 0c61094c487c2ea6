// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour): Unity's null, deferred Destroy, Instantiate's copy, SendMessage and
// Invoke by name. Plain code written for this project; no renderer.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !Gone(o);
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && Gone(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the current step, as in Unity.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Host.destroys.Add(obj);
        }

        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, map);
            foreach (var made in map.Values)
            {
                for (var type = made.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(made) is Object old && map.TryGetValue(old, out var counterpart))
                            field.SetValue(made, counterpart);
                    }
                }
            }
            copy.transform.parent = null;
            foreach (var made in map.Values)
                if (made is MonoBehaviour mb) Host.Wake(mb);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copy.prefab = false;
            copy.components = new List<Component>();
            Host.objects.Add(copy);
            map[original] = copy;
            foreach (var component in original.components)
            {
                var made = (Component)component.MemberwiseClone();
                made.gameObject = copy;
                copy.components.Add(made);
                map[component] = made;
                if (made is MonoBehaviour mb)
                {
                    mb.awake = mb.started = false;
                    Host.behaviours.Add(mb);
                }
            }
            copy.transform = (Transform)map[original.transform];
            copy.transform.children = new List<Transform>();
            foreach (var child in original.transform.children)
                Clone(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// In this stub, SetActive only flips the flag. Unity also calls OnEnable or OnDisable at
        /// once, while here the Awake of a first activation waits for the next Host.Step.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>In the running scene: not destroyed and not part of a prefab.</summary>
        internal bool InScene => !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.InScene);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour mb) Host.behaviours.Add(mb);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found) return found;
            return default;
        }

        /// <summary>
        /// This stub also searches inactive children and ignores whether the object itself is
        /// active, unlike Unity, whose default skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (var go in Host.objects)
                if (go.tag == tag && go.InScene && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName) => Send(methodName, new object[0]);
        public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

        void Send(string methodName, object[] value)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                var method = component is MonoBehaviour ? Host.Method(component.GetType(), methodName) : null;
                var parameters = method?.GetParameters();
                if (method == null || parameters.Length > value.Length) continue;
                if (parameters.Length == 1 && value[0] != null && !parameters[0].ParameterType.IsInstanceOfType(value[0])) continue;
                received = true;
                Host.Call(component, method, parameters.Length == 0 ? null : value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    /// <summary>Position and rotation; a child's position follows its parent's, rotation aside.</summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
            set => eulerAngles = value.eulerAngles;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var at = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = at;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls the named method once that much game time has passed.</summary>
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
    }
}

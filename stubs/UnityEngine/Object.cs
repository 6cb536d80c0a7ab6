// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): only the members that the scripts and the host's part call. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Gone(Object o) => (object)o == null || o.destroyed;

        // A destroyed object equals null and reads as false, as in the engine.
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>Carried out after the current phase of the frame; nothing for null or destroyed.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.pending.Add(obj);
        }

        /// <summary>A deep copy of a GameObject as a scene root at the original's world position.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Clone(source, null, map);
            copy.transform.position = source.transform.position;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                Remap(component, map);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // An instantiated root keeps the source's name here, unlike Unity, which appends
            // (Clone) to it.
            var copy = new GameObject(source.name) { tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform, parent);
            foreach (var component in source.components)
            {
                // Every field is copied here, private ones too, unlike Unity, which copies only
                // serialized fields and leaves the rest at their defaults.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is Behaviour b) b.started = b.enabledCalled = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        // Fields that point into the original's hierarchy point into the copy's; arrays are copied.
        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A UnityEvent field comes back empty here, unlike Unity, which copies its
                    // persistent listeners.
                    var value = field.GetValue(component);
                    if (value is Object o && map.TryGetValue(o, out var mapped))
                        field.SetValue(component, mapped);
                    else if (value is UnityEvent)
                        field.SetValue(component, new UnityEvent());
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        if (copy.Rank == 1)
                            for (int i = 0; i < copy.Length; i++)
                                if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m))
                                    copy.SetValue(m, i);
                        field.SetValue(component, copy);
                    }
                }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        /// <summary>Active scene objects only, any depth, the first created.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Nothing is called here, unlike Unity, which runs Awake and OnEnable at once on an
            // active object; in this stub OnEnable waits for Engine.Load or the next frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>The object itself, then its parents.</summary>
        public T GetComponentInParent<T>() where T : class
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return null;
        }
    }

    public class Behaviour : Component
    {
        internal bool started, enabledCalled;
    }

    public class MonoBehaviour : Behaviour
    {
    }
}

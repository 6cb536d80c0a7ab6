// Stand-in for the Unity engine's player loop, scene loading and input (Application, Input, KeyCode),
// plus the stand-in-only class Engine through which the host's part builds scenes and gives input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(string name) => Engine.keys.Contains(name);
        public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key.ToString());
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Carried out at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.levelAsked = index;

        public static void Quit() => Engine.Quitted = true;
    }

    public static class Engine
    {
        /// <summary>Scene builders by build index, filled by the host.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        /// <summary>Called with the build index after each level load.</summary>
        public static Action<int> Loaded;
        public static bool Quitted { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static readonly HashSet<string> keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        internal static int? levelAsked;
        static bool pressed;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly HashSet<string> printed = new HashSet<string>();

        /// <summary>The active scene objects, in the order they were created.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        internal static IEnumerable<T> Live<T>() where T : class => objects.SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>Takes an object with its children out of the running scene: an asset, only copied by Instantiate.</summary>
        public static void Prefab(GameObject asset)
        {
            asset.inScene = false;
            objects.Remove(asset);
            foreach (var child in asset.transform.children) Prefab(child.gameObject);
        }

        public static void Point(float x, float y) => Input.mousePosition = new Vector3(x, y);

        /// <summary>Pointer down at x, y: OnMouseDown in the next frame on the object that the ray meets.</summary>
        public static void Press(float x, float y)
        {
            Point(x, y);
            pressed = true;
        }

        /// <summary>The key reads as tapped in the next frame.</summary>
        public static void Key(string name) => keys.Add(name);

        /// <summary>Destroys every scene object, runs the builder of that build index and enables the new behaviours;
        /// they start in the next frame.</summary>
        public static void Load(int index)
        {
            levelAsked = null;
            if (!Scenes.TryGetValue(index, out var build))
            {
                Console.WriteLine($"Scene with build index {index} couldn't be loaded: it is not in the build");
                return;
            }
            pending.AddRange(objects.Where(g => g.transform.parent == null));
            Flush();
            touching.Clear();
            Application.loadedLevel = index;
            build();
            foreach (var b in Live<Behaviour>()) Enable(b);
            Loaded?.Invoke(index);
        }

        public static void Frame()
        {
            Flush();
            List<Behaviour> fresh;
            while ((fresh = Live<Behaviour>().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (var b in fresh) { b.started = true; Enable(b); }
                foreach (var b in fresh) Call(b, "Start");
                Flush();
            }
            Phase("FixedUpdate");
            Step();
            Flush();
            if (pressed && Physics.Raycast(new Ray(Input.mousePosition, new Vector3(0, 0, 1)), out var hit))
                foreach (var b in hit.transform.gameObject.components.OfType<Behaviour>().ToList())
                    Call(b, "OnMouseDown");
            pressed = false;
            Flush();
            Phase("Update");
            keys.Clear();
            if (levelAsked is int level) Load(level);
        }

        static void Enable(Behaviour b)
        {
            if (b.enabledCalled) return;
            b.enabledCalled = true;
            Call(b, "OnEnable");
        }

        static void Phase(string callback)
        {
            foreach (var b in Live<Behaviour>()) if (b.started) Call(b, callback);
            Flush();
        }

        // Physics: bodies move by their velocity; triggers report when boxes first meet and when they part.
        static void Step()
        {
            foreach (var body in Live<Rigidbody2D>())
            {
                if (body.bodyType == RigidbodyType2D.Dynamic)
                    body.velocity = (body.velocity + body.force * Time.deltaTime) / (1 + body.drag * Time.deltaTime);
                body.force = new Vector2(0, 0);
                if (body.bodyType != RigidbodyType2D.Static)
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            var colliders = Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders.Where(c => c.isTrigger))
                foreach (var b in colliders)
                    if (a != b && !now.Contains((b, a)) && a.Meets(b)) now.Add((a, b));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p))) Touch(a, b, "OnTriggerEnter");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) Touch(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Touch(Collider a, Collider b, string callback)
        {
            foreach (var s in a.gameObject.components.OfType<Behaviour>().ToList()) Call(s, callback, b);
            foreach (var s in b.gameObject.components.OfType<Behaviour>().ToList()) Call(s, callback, a);
        }

        // Callbacks are found by name, private ones too; an exception is printed once per message.
        static void Call(Behaviour b, string callback, params object[] args)
        {
            var method = b.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            if (method == null || b.destroyed) return;
            try { method.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                var message = $"{e.InnerException.GetType().Name}: {e.InnerException.Message}";
                if (printed.Add(message)) Console.WriteLine(message);
            }
        }

        static void Flush()
        {
            while (pending.Count > 0)
            {
                var batch = pending.ToList();
                pending.Clear();
                foreach (var o in batch) Remove(o);
            }
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
                foreach (var c in g.components.ToList()) Remove(c);
                g.transform.Attach(null);
                g.transform.destroyed = g.destroyed = true;
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.enabledCalled) Call(b, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }
}

// The host side of the engine stand-in: what Unity's player does around the scripts. It keeps the
// live objects, runs their life cycle, the frame loop and coroutines, loads the scene layouts and
// holds the resources that the example registers, and sends trigger and collision messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Contact> contacts = new List<Contact>();
        internal static int makingAssets, cloning;
        static bool layingOut;
        internal static string pendingScene;
        internal static string activeScene = "";
        internal static double time, realTime;

        /// <summary>The URLs that Application.OpenURL was asked to open, oldest first.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>Exceptions thrown by the scripts' messages; each is also printed.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void AddScene(string name, Action layout) => scenes[name] = layout;
        public static void AddResource(string path, Object asset) => resources[path] = asset;

        /// <summary>Builds an asset (a prefab): objects made inside build are not alive in any scene.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            makingAssets++;
            try { var go = new GameObject(name); build(go); return go; }
            finally { makingAssets--; }
        }

        public static IEnumerable<GameObject> Objects => live.Where(g => !g.destroyed).ToArray();

        /// <summary>Ends every object, coroutine, contact, saved pref and URL, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var go in live.ToArray()) DestroyNow(go);
            live.Clear(); destroyQueue.Clear(); coroutines.Clear(); contacts.Clear();
            OpenedURLs.Clear(); Errors.Clear();
            PlayerPrefs.DeleteAll();
            pendingScene = null; activeScene = "";
            Time.timeScale = 1; Time.frameCount = 0; time = realTime = 0;
            Input.mouseUp = Input.nextMouseUp = false; Input.keys.Clear(); Input.nextKeys.Clear();
            AudioListener.volume = 1;
            Heyzap.HZInterstitialAd.Reset(); Heyzap.HZIncentivizedAd.Reset();
        }

        public static void LoadScene(string name)
        {
            foreach (var go in live.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
            if (!scenes.TryGetValue(name, out var layout)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            activeScene = name;
            layingOut = true;
            try { layout(); }
            finally { layingOut = false; }
            foreach (var go in live.ToArray()) Refresh(go);
        }

        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0; i--) Step();
        }

        /// <summary>One frame. The input (a tap on a button, a drag) is handled after the frame's Start
        /// calls and before its Updates, where Unity's event system handles it.</summary>
        public static void Step(Action input = null)
        {
            Input.mouseUp = Input.nextMouseUp; Input.nextMouseUp = false;
            Input.keys.Clear(); Input.keys.UnionWith(Input.nextKeys); Input.nextKeys.Clear();
            Time.frameCount++;
            // Every frame is exactly 1/60 s times the time scale, so runs repeat the same way;
            // Unity's deltaTime follows the real length of each frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime; realTime += FrameTime;

            foreach (var c in contacts.ToArray()) c.Step();

            var scripts = Scripts();
            foreach (var mb in scripts)
                if (mb.running && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
            input?.Invoke();
            foreach (var mb in Scripts())
                if (mb.running && mb.started && !mb.destroyed) Call(mb, "Update");

            foreach (var co in coroutines.ToArray())
                if (!co.done && Time.frameCount >= co.resumeFrame && time + 1e-6 >= co.resumeAt) Advance(co);
            coroutines.RemoveAll(c => c.done);

            EndOfFrame();
        }

        static List<MonoBehaviour> Scripts() =>
            live.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        // ---- life cycle ----

        internal static void Refresh(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) Refresh(mb);
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            var go = mb.gameObject;
            if (go.isAsset || layingOut || cloning > 0 || mb.destroyed || go.destroyed) return;
            bool alive = go.activeInHierarchy;
            if (alive && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            bool on = alive && mb.enabled && mb.awoken && !mb.destroyed;
            if (on && !mb.running) { mb.running = true; Call(mb, "OnEnable"); }
            else if (!on && mb.running) { mb.running = false; Call(mb, "OnDisable"); }
            if (!go.activeInHierarchy || mb.destroyed) StopCoroutines(mb);
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in coroutines) if (co.owner == mb) co.done = true;
        }

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                live.Remove(go);
                return;
            }
            var comp = (Component)obj;
            comp.destroyed = true;
            if (comp is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                if (mb.running) { mb.running = false; Call(mb, "OnDisable"); }
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        static void Send(GameObject go, string name, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) Call(mb, name, arg);
        }

        // ---- coroutines ----

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; Report(e); return; }
            co.resumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds delays past the next frame, in scaled time. Any other yielded
            // value, a Coroutine or a WaitForEndOfFrame included, resumes on the next frame after
            // the Updates, where Unity would wait for that coroutine to finish or for the end of
            // the frame.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        // ---- physics: contacts the host starts and ends ----

        class Contact
        {
            public GameObject a, b;
            public bool inside;

            static Collider ColliderOf(GameObject g) => g.GetComponent<Collider>();
            bool Touching => a.activeInHierarchy && b.activeInHierarchy && ColliderOf(a) is Collider ca && ca.enabled
                             && ColliderOf(b) is Collider cb && cb.enabled;

            public void Step()
            {
                if (a.destroyed || b.destroyed) { contacts.Remove(this); return; }
                bool touching = Touching;
                // Enter, then Stay, go out once per frame while both objects are active with
                // enabled colliders, whether or not either collider is a trigger; Unity sends
                // trigger messages on its physics steps and only when a trigger collider is
                // involved.
                string msg = touching ? (inside ? "OnTriggerStay" : "OnTriggerEnter") : null;
                inside = touching;
                if (msg == null) return;
                Send(a, msg, ColliderOf(b));
                Send(b, msg, ColliderOf(a));
            }

            public void End()
            {
                contacts.Remove(this);
                if (!inside || a.destroyed || b.destroyed) return;
                Send(a, "OnTriggerExit", ColliderOf(b));
                Send(b, "OnTriggerExit", ColliderOf(a));
            }
        }

        /// <summary>A and B start touching: OnTriggerEnter on the next frame, then OnTriggerStay each frame.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            if (!contacts.Any(c => (c.a == a && c.b == b) || (c.a == b && c.b == a)))
                contacts.Add(new Contact { a = a, b = b });
        }

        /// <summary>A and B stop touching: OnTriggerExit to both.</summary>
        public static void Untouch(GameObject a, GameObject b)
        {
            foreach (var c in contacts.Where(c => (c.a == a && c.b == b) || (c.a == b && c.b == a)).ToArray()) c.End();
        }

        /// <summary>A and B collide: OnCollisionEnter to both, each impulse pointing at the other body.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            // Sent at once, whatever components either object has, and never followed by
            // OnCollisionStay or OnCollisionExit; Unity sends collision messages only between
            // colliders that its physics finds touching.
            Send(a, "OnCollisionEnter", new Collision(b, (b.transform.position - a.transform.position).normalized));
            Send(b, "OnCollisionEnter", new Collision(a, (a.transform.position - b.transform.position).normalized));
        }

        // ---- Instantiate ----

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var src = GameObjectOf(original);
            var map = new Dictionary<Object, Object>();
            cloning++;
            GameObject copy;
            try { copy = CloneTree(src, map); }
            finally { cloning--; }
            copy.name = src.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (var c in map.Values.OfType<Component>()) Repoint(c, map);
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.components.Clear();
            map[src] = go;
            foreach (var c in src.components)
            {
                // Fields are copied shallowly, private ones included, so a List or other
                // reference-type field ends up shared by original and copy; Unity's Instantiate
                // copies serialized fields and gives the copy its own lists.
                var copy = (Component)memberwiseClone.Invoke(c, null);
                if (copy is MonoBehaviour mb) { mb.awoken = mb.running = mb.started = false; }
                if (copy is Transform t) { t.children = new List<Transform>(); t.parentT = null; }
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(go.transform);
                cc.transform.localPosition = child.localPosition;
                cc.transform.localRot = child.localRot;
            }
            if (!src.activeSelf) go.SetActive(false);
            return go;
        }

        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
                    }
                    else if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) && f.GetValue(c) is Array arr)
                    {
                        var copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object v && map.TryGetValue(v, out var mapped)) copy.SetValue(mapped, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}

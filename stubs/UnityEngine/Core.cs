/*
 * Stand-in for the Unity engine (no renderer): objects, components, MonoBehaviour lifecycle,
 * coroutines and SendMessage. Engine runs the frames for the player that builds the scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.keepOnLoad = true;
        }
    }

    public class SerializeField : Attribute { }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;
        internal bool keepOnLoad;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is Collider col) col.screenPoint = Engine.NextScreenPoint();
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        // 同じオブジェクトの全MonoBehaviourの、その名前のメソッド（privateも）を呼ぶ
        public void SendMessage(string methodName)
        {
            bool found = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                var m = Engine.FindMethod(mb.GetType(), methodName);
                if (m == null) continue;
                found = true;
                m.Invoke(mb, null);
            }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitFor;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Unityと同じく最初のyieldまではその場で進める
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
    }

    /// <summary>
    /// Runs the frames: Start before a component's first Update, Update, then the coroutines whose
    /// wait is over; Unload calls OnDestroy and clears the scene.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        public static bool quit;
        public static Action<string> output = Console.WriteLine;
        static int colliderCount;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            return m;
        }

        static void Call(MonoBehaviour mb, string name) => FindMethod(mb.GetType(), name)?.Invoke(mb, null);

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        public static void Frame()
        {
            // このフレームで始まったコルーチンは次のフレームから進める
            var waiting = coroutines.ToList();
            // Awake and OnEnable are never called here, whereas Unity calls them when a component
            // is created, before any Start.
            foreach (var mb in Behaviours().Where(b => !b.started && b.enabled).ToList())
            {
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (var mb in Behaviours().Where(b => b.started && b.enabled).ToList())
                Call(mb, "Update");
            foreach (var co in waiting)
                if (!co.done && Ready(co.waitFor)) Step(co);
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>
        /// Any other value yielded by a coroutine, null included, lets it go on in the next frame,
        /// so a wait such as Unity's WaitForSeconds takes only one frame here.
        /// </summary>
        static bool Ready(object w) => w switch
        {
            WWW www => www.isDone,
            AsyncOperation op => op.isDone,
            Coroutine co => co.done,
            _ => true,
        };

        internal static void Step(Coroutine co)
        {
            if (co.routine.MoveNext()) co.waitFor = co.routine.Current;
            else co.done = true;
        }

        public static void Unload()
        {
            foreach (var mb in objects.Where(o => !o.keepOnLoad).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.started).ToList())
                Call(mb, "OnDestroy");
            objects.RemoveAll(o => !o.keepOnLoad);
            coroutines.RemoveAll(c => !c.owner.gameObject.keepOnLoad);
            colliderCount = 0;
        }

        // 当たり判定は表示領域（画面の横10%〜90%、縦40%〜90%）に12px間隔で並べる
        internal static Vector2 NextScreenPoint()
        {
            int i = colliderCount++;
            // Unity has no such point; colliders here are laid out on a grid, 48 to a row. For
            // example, the 50th collider (i = 49) at 720x1280 sits at 72+6+12 = 90, 512+6+12 =
            // 530.
            return new Vector2(Screen.width * 0.1f + 6 + (i % 48) * 12, Screen.height * 0.4f + 6 + (i / 48) * 12);
        }
    }
}

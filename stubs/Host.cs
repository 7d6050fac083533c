// Stand-in for the Unity engine's player loop and for what its editor and scene files do (not Unity
// API): builds prefabs and assets out of the scene, registers them for Resources.Load, sets serialized
// fields, calls context menus, loads registered scene builders and steps frames in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
    internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
    static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
    static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
    static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
    static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

    // What the last camera frame was drawn into: the image effects' chain ends here.
    public static RenderTexture Frame { get; private set; }

    // A prefab or asset: out of the scene, never woken, updated or found. Children get their
    // components once parented to it.
    public static GameObject Asset(string name, params Type[] components)
    {
        GameObject asset = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
        asset.asset = true;
        foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            asset.AddComponent(type);
        return asset;
    }

    public static void Register(string name, Object asset) => Resources.assets[name] = asset;

    // Adds T with its serialized fields (name, value pairs) set before it wakes, as a scene file does.
    public static T Add<T>(GameObject gameObject, params object[] fields) where T : Component => (T)gameObject.AddComponent(typeof(T), fields);

    // Sets a field by name, private ones too, as a scene file does.
    public static void Set(object target, string field, object value)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, Members);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    // Calls the [ContextMenu] method of that name, as the inspector does.
    public static void Menu(Object target, string menuItem) => target.GetType().GetMethods(Members & ~BindingFlags.DeclaredOnly)
        .First(m => m.GetCustomAttributes<ContextMenu>().Any(c => c.menuItem == menuItem)).Invoke(target, null);

    public static void AddStateBehaviour(Animator animator, string state, StateMachineBehaviour behaviour) => animator.behaviours.Add((state, behaviour));

    public static void Scene(int index, Action build) => scenes[index] = build;

    internal static void Load(int index)
    {
        End(false);
        scenes[index]();
    }

    // Ends every object, assets too, and clears time, PlayerPrefs and the registered resources.
    public static void Reset()
    {
        End(true);
        invokes.Clear();
        coroutines.Clear();
        touching.Clear();
        Resources.assets.Clear();
        PlayerPrefs.Reset();
        Time.timeScale = 1;
        Time.time = Time.realtime = 0;
        Frame = null;
    }

    static void End(bool assets)
    {
        foreach (GameObject root in objects.Where(g => g.transform.parent == null && (assets || g.inScene)).ToArray())
            Object.Destroy(root);
        Flush(true);
    }

    // Steps frames: Start, FixedUpdate, triggers, Update, due Invokes, coroutines, image effects,
    // then the frame's Destroys.
    public static void Step(int frames = 1, float frameTime = 0.02f)
    {
        for (int frame = 0; frame < frames; frame++)
        {
            Time.realtime += frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live())
                if (!behaviour.started && Alive(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            // Here FixedUpdate runs exactly once per stepped frame, even when Time.timeScale is 0.
            // Unity runs it on its own fixed timestep, which means zero or several times a frame,
            // and not at all while time is stopped.
            Broadcast("FixedUpdate");
            Triggers();
            Broadcast("Update");
            foreach (var call in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(call);
                if (call.behaviour)
                    Send(call.behaviour, call.method);
            }
            foreach (var coroutine in coroutines.ToArray())
            {
                // Here only WaitForSecondsRealtime delays a routine. Any other yielded value,
                // WaitForSeconds included, resumes it on the next frame, whereas Unity's
                // WaitForSeconds waits in scaled time.
                WaitForSecondsRealtime wait = coroutine.routine.Current as WaitForSecondsRealtime;
                if (!Alive(coroutine.behaviour) || (wait == null || wait.until <= Time.realtime) && !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            }
            Render();
            Flush(false);
        }
    }

    internal static IEnumerable<GameObject> Scene() => objects.Where(g => g.inScene && g.activeInHierarchy).ToArray();

    static MonoBehaviour[] Live() => Scene().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToArray();

    static bool Alive(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

    static void Broadcast(string method)
    {
        foreach (MonoBehaviour behaviour in Live())
            if (behaviour.started && Alive(behaviour))
                Send(behaviour, method);
    }

    internal static void Send(MonoBehaviour behaviour, string method, params object[] args)
    {
        MethodInfo info;
        if (!messages.TryGetValue((behaviour.GetType(), method), out info))
        {
            for (Type type = behaviour.GetType(); info == null && type != typeof(MonoBehaviour); type = type.BaseType)
                info = type.GetMethod(method, Members);
            messages[(behaviour.GetType(), method)] = info;
        }
        if (info != null)
            info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    internal static void StartCoroutine(MonoBehaviour behaviour, string method)
    {
        IEnumerator routine = (IEnumerator)behaviour.GetType().GetMethod(method, Members & ~BindingFlags.DeclaredOnly)
            .Invoke(behaviour, null);
        if (routine.MoveNext())
            coroutines.Add((behaviour, routine));
    }

    internal static void Wake(MonoBehaviour behaviour)
    {
        if (!behaviour.awoken)
        {
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }
        if (behaviour.enabled)
            Send(behaviour, "OnEnable");
    }

    internal static void Activate(GameObject gameObject, bool active)
    {
        foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
        {
            if (active)
                Wake(behaviour);
            else if (behaviour.awoken && behaviour.enabled)
                Send(behaviour, "OnDisable");
        }
        foreach (Transform child in gameObject.transform.children.ToArray())
            if (child.gameObject.activeSelf)
                Activate(child.gameObject, active);
    }

    // Copies the whole hierarchy, serialized fields pointing inside it pointed at the copies; Awake
    // and OnEnable run before it returns.
    internal static T Copy<T>(T original, Transform parent, Vector3? position = null, Quaternion? rotation = null) where T : Object
    {
        GameObject source = original is GameObject g ? g : ((Component)(Object)original).gameObject;
        Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
        GameObject copy = CopyTree(source, copies);
        copy.name = source.name + "(Clone)";
        copy.transform.Attach(parent);
        if (position.HasValue)
        {
            copy.transform.position = position.Value;
            copy.transform.rotation = rotation.Value;
        }
        // Here a field is copied only when it is public or [SerializeField] and not readonly.
        // Object references into the copied hierarchy are redirected, and arrays and generic lists
        // are rebuilt. Any other reference value, such as a [Serializable] class instance, stays
        // shared with the original, whereas Unity gives the copy its own.
        foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(Members))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly)
                        field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
        if (copy.activeInHierarchy && copy.inScene)
            Activate(copy, true);
        return (T)copies[original];
    }

    static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
    {
        GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
        copy.tag = source.tag;
        copy.activeSelf = source.activeSelf;
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.localRotation = source.transform.localRotation;
        copies[source] = copy;
        copies[source.transform] = copy.transform;
        foreach (Component component in source.components.Skip(1))
        {
            Component copied = (Component)Activator.CreateInstance(component.GetType(), true);
            copied.gameObject = copy;
            copy.components.Add(copied);
            copies[component] = copied;
        }
        foreach (Transform child in source.transform.children)
            CopyTree(child.gameObject, copies).transform.Attach(copy.transform);
        return copy;
    }

    static object CopyValue(object value, Dictionary<Object, Object> copies)
    {
        Object reference = value as Object;
        if (!ReferenceEquals(reference, null))
            return copies.TryGetValue(reference, out Object copy) ? copy : reference;
        if (value is Array array)
        {
            Array copied = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++)
                copied.SetValue(CopyValue(array.GetValue(i), copies), i);
            return copied;
        }
        if (value is IList list && value.GetType().IsGenericType)
        {
            IList copied = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list)
                copied.Add(CopyValue(item, copies));
            return copied;
        }
        return value;
    }

    /// <summary>
    /// Here only enabled SphereColliders are tested, by centre distance against the sum of their
    /// radii, with no Rigidbody or isTrigger needed, and only OnTriggerEnter is sent. Unity needs a
    /// Rigidbody and a trigger collider, and also sends OnTriggerStay and OnTriggerExit.
    /// </summary>
    static void Triggers()
    {
        SphereCollider[] colliders = Scene().SelectMany(g => g.components).OfType<SphereCollider>().Where(c => c.enabled).ToArray();
        HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
        for (int i = 0; i < colliders.Length; i++)
            for (int j = i + 1; j < colliders.Length; j++)
                if (Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
                    now.Add((colliders[i], colliders[j]));
        HashSet<(SphereCollider, SphereCollider)> before = touching;
        touching = now;
        foreach (var pair in now.Where(p => !before.Contains(p)))
            foreach (var (self, other) in new[] { pair, (pair.Item2, pair.Item1) })
                foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    Send(behaviour, "OnTriggerEnter", other);
    }

    static void Render()
    {
        foreach (Camera camera in Scene().SelectMany(g => g.components).OfType<Camera>().Where(c => c.enabled))
        {
            RenderTexture source = new RenderTexture();
            foreach (MonoBehaviour effect in camera.gameObject.components.OfType<MonoBehaviour>().Where(Alive).ToArray())
            {
                RenderTexture destination = new RenderTexture();
                Send(effect, "OnRenderImage", source, destination);
                if (destination.drawnWith)
                    source = destination;
            }
            Frame = source;
        }
    }

    // Carries out the due Destroys, and those they call: OnDisable if enabled, then OnDestroy; a
    // GameObject takes its components and children with it.
    static void Flush(bool all)
    {
        Func<(Object target, float time), bool> isDue = d => all || d.time <= Time.time;
        while (destroys.Any(isDue))
        {
            var due = destroys.First(isDue);
            destroys.Remove(due);
            if (due.target is GameObject gameObject)
                Kill(gameObject);
            else if (due.target is Component component && !(component is Transform))
                Kill(component);
            else
                due.target.destroyed = true;
        }
    }

    static void Kill(GameObject gameObject)
    {
        if (gameObject.destroyed)
            return;
        foreach (Transform child in gameObject.transform.children.ToArray())
            Kill(child.gameObject);
        foreach (Component component in gameObject.components.Skip(1).ToArray())
            Kill(component);
        gameObject.transform.Attach(null);
        gameObject.transform.destroyed = gameObject.destroyed = true;
        objects.Remove(gameObject);
    }

    static void Kill(Component component)
    {
        if (component.destroyed)
            return;
        MonoBehaviour behaviour = component as MonoBehaviour;
        if (behaviour != null && behaviour.awoken)
        {
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                Send(behaviour, "OnDisable");
            Send(behaviour, "OnDestroy");
        }
        component.gameObject.components.Remove(component);
        component.destroyed = true;
    }
}

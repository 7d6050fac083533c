// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and the
// engine services the game's scripts call. Unity itself is not rebuilt; the player loop is in Host.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Objects count as null once destroyed, and engine services go through Host: Destroy queues an
/// object with a due time, Instantiate copies through Host, Invoke queues calls, and the find
/// methods search Host.Scene(). A GameObject gets its Transform first (a RectTransform if that type
/// is listed), then each other listed component. AddComponent adds required components first, then
/// sets the given fields, then wakes a MonoBehaviour only when its object is active and not under
/// an asset root. SetActive tells Host only when activeInHierarchy really changes in the scene, and
/// Transform keeps local values and derives world ones through its parents.
/// </summary>
public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

    // A destroyed object equals null.
    public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static void Destroy(Object obj, float t = 0)
    {
        if (obj)
            Host.destroys.Add((obj, Time.time + t));
    }

    public static T Instantiate<T>(T original) where T : Object => Host.Copy(original, null);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Copy(original, null, position, rotation);

    public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Copy(original, parent);

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() where T : Object => Host.Scene().SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool asset;
    public string tag = "Untagged";
    public bool activeSelf { get; internal set; } = true;
    public Transform transform { get; private set; }

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
        transform.gameObject = this;
        this.components.Add(transform);
        Host.objects.Add(this);
        foreach (Type type in components)
            if (type != typeof(RectTransform))
                AddComponent(type);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    internal bool inScene => !transform.root.gameObject.asset;

    public void SetActive(bool value)
    {
        bool before = activeInHierarchy;
        activeSelf = value;
        if (before != activeInHierarchy && inScene)
            Host.Activate(this, value);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    // Serialized fields (name, value pairs) are set before it wakes.
    internal Component AddComponent(Type type, params object[] fields)
    {
        foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (GetComponent(required.type) == null)
                AddComponent(required.type);
        Component component = (Component)Activator.CreateInstance(type, true);
        component.gameObject = this;
        components.Add(component);
        for (int i = 0; i < fields.Length; i += 2)
            Host.Set(component, (string)fields[i], fields[i + 1]);
        if (component is MonoBehaviour behaviour && activeInHierarchy && inScene)
            Host.Wake(behaviour);
        return component;
    }

    internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Searches this object, then its children depth first, whatever their active state; Unity's
    /// GetComponentInChildren&lt;T&gt;() skips inactive objects unless includeInactive is true.
    /// </summary>
    public T GetComponentInChildren<T>()
    {
        T found = GetComponent<T>();
        for (int i = 0; found == null && i < transform.childCount; i++)
            found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
        return found;
    }

    public T GetComponentInParent<T>()
    {
        T found = GetComponent<T>();
        if (found == null && transform.parent != null)
            return transform.parent.gameObject.GetComponentInParent<T>();
        return found;
    }

    public static GameObject FindGameObjectWithTag(string tag) => Host.Scene().FirstOrDefault(g => g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public void StartCoroutine(string methodName) => Host.StartCoroutine(this, methodName);

    public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
}

public class Transform : Component
{
    public Vector3 localPosition;
    internal Quaternion localRotation = Quaternion.identity;
    internal readonly List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }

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

    public Vector3 eulerAngles => rotation.eulerAngles;

    public Vector3 forward => rotation * Vector3.forward;

    public Transform root => parent == null ? this : parent.root;

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform newParent)
    {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        Attach(newParent);
        position = worldPosition;
        rotation = worldRotation;
    }

    internal void Attach(Transform newParent)
    {
        if (parent != null)
            parent.children.Remove(this);
        parent = newParent;
        if (newParent != null)
            newParent.children.Add(this);
    }

    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

    public void Translate(Vector3 translation) => position = position + rotation * translation;

    public void LookAt(Vector3 worldPosition)
    {
        Vector3 d = (worldPosition - position).normalized;
        rotation = Quaternion.Euler(-(float)Math.Asin(d.y) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
    }

    /// <summary>
    /// This stub has no scale, so only rotation applies; Unity's TransformVector also applies the
    /// transform's scale.
    /// </summary>
    public Vector3 TransformVector(Vector3 vector) => rotation * vector;

    public Vector3 InverseTransformVector(Vector3 vector) => Quaternion.Inverse(rotation) * vector;
}

public class RectTransform : Transform
{
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Method)]
public class ContextMenu : Attribute
{
    public readonly string menuItem;

    public ContextMenu(string itemName)
    {
        menuItem = itemName;
    }
}

public class ExecuteInEditMode : Attribute
{
}

public class AddComponentMenu : Attribute
{
    public AddComponentMenu(string menuName)
    {
    }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
    public readonly Type type;

    public RequireComponent(Type requiredComponent)
    {
        type = requiredComponent;
    }
}

public class WaitForSecondsRealtime
{
    internal readonly float until;

    public WaitForSecondsRealtime(float time)
    {
        until = Time.realtime + time;
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1;
    internal static float time, realtime;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public static class Screen
{
    /// <summary>
    /// Fixed at 1280 by 720 here; Unity reports the actual screen or window size.
    /// </summary>
    public static int width => 1280;

    public static int height => 720;
}

public static class Random
{
    static System.Random random = new System.Random();

    public static void InitState(int seed) => random = new System.Random(seed);

    public static int Range(int min, int max) => max <= min ? min : min + random.Next(max - min);

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Mathf
{
    public const float Rad2Deg = 57.29578f;

    public static float MoveTowards(float current, float target, float maxDelta)
    {
        if (Math.Abs(target - current) <= maxDelta)
            return target;
        return current + Math.Sign(target - current) * maxDelta;
    }

    public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
}

// Ints kept in memory; Save writes them as key=value lines that the next run reads.
public static class PlayerPrefs
{
    static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
    static readonly Dictionary<string, int> values = new Dictionary<string, int>();

    static PlayerPrefs()
    {
        if (File.Exists(path))
            foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')))
                values[pair[0]] = int.Parse(pair[1]);
    }

    public static bool HasKey(string key) => values.ContainsKey(key);

    public static int GetInt(string key, int defaultValue = 0)
    {
        int value;
        return values.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void SetInt(string key, int value) => values[key] = value;

    public static void DeleteKey(string key) => values.Remove(key);

    public static void DeleteAll() => values.Clear();

    public static void Save() => File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));

    internal static void Reset()
    {
        values.Clear();
        File.Delete(path);
    }
}

public static class Resources
{
    internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

    public static T Load<T>(string path) where T : Object
    {
        Object asset;
        return assets.TryGetValue(path, out asset) ? asset as T : null;
    }
}

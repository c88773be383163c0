// Stand-in for the Unity engine and its loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute;

public class Header(string header) : System.ComponentModel.CategoryAttribute(header);

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 zero, right = new(1, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 vector, float factor) => new(vector.x * factor, vector.y * factor);
    public static Vector2 ClampMagnitude(Vector2 vector, float maxLength) => vector * MathF.Min(1, maxLength / MathF.Sqrt(vector.x * vector.x + vector.y * vector.y));
}

public static class Mathf
{
    public static float Abs(float value) => MathF.Abs(value);
    public static float Sign(float value) => value < 0 ? -1 : 1;
    public static bool Approximately(float a, float b) => MathF.Abs(a - b) < 1e-6f;
    /// <summary>
    /// Ignores the incoming velocity and always uses Engine.step as the time step, unlike Unity's
    /// SmoothDamp, which carries the velocity between calls and uses Time.deltaTime.
    /// </summary>
    public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime) => current + (velocity = (target - current) * (1 - MathF.Exp(-2 * Engine.step / smoothTime)) / Engine.step) * Engine.step;
}

public static class Input
{
    public static Dictionary<string, float> axes = [];
    /// <summary>
    /// Unset axes read as 0 here, while Unity throws an ArgumentException for an axis not set up in
    /// its input settings.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
}

public record WaitForSeconds(float seconds);

public record struct Bounds(Vector2 size);

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
}

public class Collision2D : Component;

public class Transform : Component
{
    public Vector2 position;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class Collider2D : Component
{
    public bool isTrigger;
    public Bounds bounds;
}

public class AudioSource : Component
{
    /// <summary>
    /// Plays nothing, whereas Unity's AudioSource.Play starts its clip.
    /// </summary>
    public void Play()
    {
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class GameObject
{
    public string name;
    public bool activeSelf = true;
    public Transform transform;
    public List<Component> components = [];

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    /// <summary>
    /// Only sets the flag, so inactive objects still get Update and collision messages from Engine,
    /// unlike Unity, which stops calling an inactive object's scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>(params (string field, object value)[] fields) where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, Engine.any).SetValue(component, value);
        return component;
    }
}

public static class Engine
{
    public const float step = 0.02f;
    public const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public static float time;
    public static List<GameObject> scene = [];
    static HashSet<MonoBehaviour> started = [];
    static PriorityQueue<IEnumerator, float> routines = new();
    static List<(Collider2D, Collider2D)> touching = [];

    public static void Clear()
    {
        scene.Clear();
        routines.Clear();
    }

    public static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Enqueue(routine, time + ((WaitForSeconds)routine.Current).seconds);
    }

    public static void Step()
    {
        time += step;
        var behaviours = All<MonoBehaviour>();
        Send(behaviours.Where(started.Add), "Start");
        Send(behaviours, "Update");
        while (routines.TryPeek(out _, out float at) && at <= time + step / 2)
            Resume(routines.Dequeue());
        Send(behaviours, "FixedUpdate");
        foreach (var body in All<Rigidbody2D>())
            body.transform.position += body.velocity * step;
        var colliders = All<Collider2D>();
        var overlapping = colliders.SelectMany(self => colliders.Where(other => other != self && Overlap(self, other)).Select(other => (self, other))).ToList();
        foreach (var (self, other) in overlapping.Except(touching))
        {
            bool trigger = self.isTrigger || other.isTrigger;
            Send(self.gameObject.components.OfType<MonoBehaviour>(), trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
        }
        touching = overlapping;
    }

    static bool Overlap(Collider2D a, Collider2D b) => MathF.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.bounds.size.x + b.bounds.size.x && MathF.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.bounds.size.y + b.bounds.size.y;
    static List<T> All<T>() => scene.SelectMany(made => made.components).OfType<T>().ToList();

    static void Send(IEnumerable<MonoBehaviour> behaviours, string message, params object[] args) => behaviours.ToList().ForEach(behaviour => behaviour.GetType().GetMethod(message, any)?.Invoke(behaviour, args));
}

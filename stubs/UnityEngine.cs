// A plain stand-in for the Unity engine, which hosts the scripts in src/ and can't be had here: only
// the members that src/ calls, plus Engine, the host's loop (the objects in play and a physics step).
using System.Collections.Generic;
using System.Linq;
using static System.Math;
using static System.Reflection.BindingFlags;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new(0, 0, 0, 1);
    }

    public struct Color { public float r, g, b, a; }

    public static class Random
    {
        static readonly System.Random random = new();

        public static int Range(int min, int max) => random.Next(min, max);
        static float Between(float min, float max) => min + (float)random.NextDouble() * (max - min);

        public static Color ColorHSV(float hMin, float hMax, float sMin, float sMax, float vMin, float vMax)
        {
            float h = Between(hMin, hMax), s = Between(sMin, sMax), v = Between(vMin, vMax);
            float Channel(float n)
            {
                float k = (n + h * 6) % 6;
                return v - v * s * Max(0, Min(1, Min(k, 4 - k)));
            }
            return new Color { r = Channel(5), g = Channel(3), b = Channel(1), a = 1 };
        }
    }

    public static class Input
    {
        // The device's tilt; the host sets it.
        public static Vector3 acceleration;
    }

    public class Object
    {
        // A GameObject leaves play, a component its object; src/ passes no delay but 0.
        public static void Destroy(Object obj, float t)
        {
            if (obj is GameObject go) Engine.objects.Remove(go);
            if (obj is Component c) c.gameObject.components.Remove(c);
        }

        // A copy of the prefab, each component with its field values, comes into play.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // MemberwiseClone also copies the started flag, so a clone of a script that has
            // already had Start never gets Start here, whereas Unity calls Start on every new
            // instance.
            var parts = original.components.Where(c => c is not Transform).Select(c => (Component)c.MemberwiseClone());
            var copy = Engine.Add(original.tag, position.x, position.y, parts.ToArray());
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string tag, float x, float y, params Component[] parts)
        {
            this.tag = tag;
            transform = new Transform { position = new(x, y, 0), rotation = Quaternion.identity };
            components.Add(transform);
            components.AddRange(parts);
            foreach (var c in components) c.gameObject = this;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    public class SpriteRenderer : Component { public Color color; }

    // A plain box of one unit square about its object's position.
    public class Collider2D : Component { }

    public class MonoBehaviour : Component { internal bool started; }

    // The host's loop: what the engine does with the objects in play.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static GameObject Add(string tag, float x, float y, params Component[] parts)
        {
            var go = new GameObject(tag, x, y, parts);
            objects.Add(go);
            return go;
        }

        public static void Step()
        {
            // Update runs once per physics step here; Unity runs Update once per rendered frame,
            // separately from FixedUpdate.
            foreach (var go in objects.ToArray()) Send(go, "FixedUpdate");
            foreach (var go in objects)
                if (go.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
                {
                    var p = go.transform.position;
                    go.transform.position = new(p.x + rb.velocity.x * 0.02f, p.y + rb.velocity.y * 0.02f, p.z);
                }
            var colliders = objects.Select(go => go.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                foreach (var b in colliders.Skip(i + 1))
                {
                    var a = colliders[i];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    // Any two overlapping colliders raise the message here; Unity sends
                    // OnTriggerEnter2D only when one collider is a trigger and a Rigidbody2D is
                    // involved.
                    if (Abs(p.x - q.x) >= 1 || Abs(p.y - q.y) >= 1) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // The newer object hears of the contact first.
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                }
            touching = now;
            foreach (var go in objects.ToArray()) Send(go, "Update");
        }

        // Messages are found by name, private ones included; a script gets Start before its first message.
        static void Send(GameObject go, string message, params object[] args)
        {
            foreach (var script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                void Call(string name, params object[] a) =>
                    script.GetType().GetMethod(name, Instance | Public | NonPublic)?.Invoke(script, a);
                if (!script.started) Call("Start");
                script.started = true;
                Call(message, args);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

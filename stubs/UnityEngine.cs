// A stand-in for the Unity engine (UnityEngine), not Unity itself: only the members that the scripts
// in src/ and the example call, doing the work they need.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == (object)b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            // This stub marks the object, and for a GameObject its components and children,
            // destroyed at once, so it compares equal to null immediately; Unity delays the
            // destruction until after the current Update loop.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                SceneManager.objects.Remove(gameObject);
                foreach (var component in gameObject.components) component.destroyed = true;
                foreach (var child in gameObject.transform.children) Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Copies a GameObject with its children and components; the copy's references to parts of the
        /// original point at the copy's own parts.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy((GameObject)(object)original, copies);
            copy.name = original.name + "(Clone)";
            foreach (var component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object part && copies.TryGetValue(part, out Object own))
                        {
                            field.SetValue(component, own);
                        }
                    }
                }
            }
            // This stub sends Awake to every copied MonoBehaviour, even under an inactive
            // GameObject; Unity calls Awake on an inactive object only once it is activated.
            foreach (var behaviour in copies.Values.OfType<MonoBehaviour>()) behaviour.Message("Awake");
            return (T)(object)copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name, original.transform.GetType());
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1))
            {
                var own = (Component)component.MemberwiseClone();
                own.gameObject = copy;
                copy.components.Add(own);
                copies[component] = own;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Added to the loaded scene; typeof(RectTransform) among the components gives a UI object.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components.Where(type => !typeof(Transform).IsAssignableFrom(type))) AddComponent(type);
            SceneManager.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes here; Unity would also send OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Message("Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            TryGetComponent(out T component);
            return component;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }

        /// <summary>
        /// Calls the named method, private ones too, on every MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // In this stub, a method that no MonoBehaviour has is skipped silently; Unity's
            // SendMessage logs an error by default when nothing receives it.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.Message(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 position { get; set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        /// <summary>
        /// Neither this stub nor RunFrame reads enabled, so a disabled MonoBehaviour still gets
        /// Start and Update, unlike in Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Awake when added, Start once before the first frame it is active in, Update each frame while
    /// active (SceneManager.RunFrame).
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Message(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class ScriptableObject : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Collider : Component { }
    public class Camera : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// On an overlay canvas a screen point is the same point in the world.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // This stub ignores rect and cam, always returns true and gives z 0; Unity projects
            // the point onto the rectangle's plane and returns false when it misses.
            worldPoint = screenPoint;
            return true;
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// From 0 to 1, both included.
        /// </summary>
        public static float value => generator.Next() / (float)(int.MaxValue - 1);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    // Only so that the namespace exists for the scripts' using.
    internal static class Namespace { }
}

// A plain stand-in for the Unity engine, which is not rebuilt: only what src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static List<GameObject> scene = new();
        bool destroyed;
        /// <summary>
        /// Destroy acts at once here, dropping the object from the scene, while Unity destroys it
        /// only after the current update loop.
        /// </summary>
        public static void Destroy(Object obj) { obj.destroyed = true; scene.Remove(obj as GameObject); }
        public static implicit operator bool(Object obj) => obj != null && !((obj as Component)?.gameObject ?? obj).destroyed;
        public static T[] FindObjectsOfType<T>() => scene.Concat<Object>(scene.SelectMany(o => o.components)).OfType<T>().ToArray();
    }
    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }
    public class MonoBehaviour : Component { }
    public class Transform : Component { public Vector3 position; }
    public class GameObject : Object
    {
        internal List<Component> components = new();
        public string tag;
        public bool activeSelf = true;
        public readonly Transform transform;
        public GameObject(string name) { transform = AddComponent<Transform>(); scene.Add(this); }
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => scene.Find(o => o.tag == tag);
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, value == null ? null : [value], null);
        }
    }
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    }
    public record struct Vector2(float x, float y);
    public class SerializeField : Attribute { }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// The force is added straight to velocity, unlike Unity, where the default force mode
        /// applies it over time and divides by mass.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = new(velocity.x + force.x, velocity.y + force.y);
    }
    public class SpriteRenderer : Component { public bool flipX; }
    public class Animator : Component
    {
        readonly Dictionary<string, bool> values = new();
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.GetValueOrDefault(name);
        public void SetTrigger(string name) => values[name] = true;
    }
    public class AudioSource : Component { public float volume = 1; }
    public class Collider2D : Component { }
    public class Collision2D { public GameObject gameObject; }
    public enum KeyCode { Space, Escape }
    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static KeyCode? keyDown;
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }
    public static class Time { public static float timeScale = 1; public static float deltaTime => 0.02f * timeScale; }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
    public static class Application { public static event Action quitting; public static void Quit() => quitting?.Invoke(); }
}
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { }
    public class Text : MonoBehaviour { public string text; }
    public class Slider : MonoBehaviour { public float value; }
}
namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);
    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene> sceneLoaded;
        public static Scene GetActiveScene() => active;
        /// <summary>
        /// The scene loads at once, inside the caller, while Unity's LoadScene loads it in the next
        /// frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var o in Object.FindObjectsOfType<GameObject>()) Object.Destroy(o);
            sceneLoaded?.Invoke(active = new(sceneBuildIndex));
        }
    }
}

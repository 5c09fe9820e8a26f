// Stand-in for the Unity engine: only the members the scripts call, plus what a host needs to build a
// scene, send it messages, hold keys and move the clock on. AudioSource stands in for the sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public string name, tag;
        public bool activeSelf = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name, string tag = "Untagged")
        {
            this.name = name;
            this.tag = tag;
            scene.Add(this);
        }

        public static GameObject FindWithTag(string tag) => scene.Find(go => go.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.FindAll(go => go.tag == tag).ToArray();
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method, private ones too, on each component that has it.</summary>
        public void SendMessage(string method, object arg = null)
        {
            foreach (var component in components)
                component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(component, arg == null ? null : new[] { arg });
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Time.Run(routine);
    }

    public class Collider : Component { }

    public class AudioSource : Component
    {
        public int plays;

        public void Play()
        {
            plays++;
            Console.WriteLine(gameObject.name + " plays");
        }
    }

    public enum RuntimePlatform { Android, WindowsEditor }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
    }

    public enum KeyCode { Q, W }

    public static class Input
    {
        /// <summary>The keys and mouse buttons the host holds down: "q", "k", "mouse0".</summary>
        public static readonly HashSet<string> held = new HashSet<string>();
        /// <summary>The keys let go since the last frame.</summary>
        public static readonly HashSet<string> released = new HashSet<string>();
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyUp(string name) => released.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());
        public static bool GetMouseButton(int button) => GetKey("mouse" + button);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time;
        /// <summary>The coroutines waiting, each with the time it resumes at.</summary>
        public static readonly List<(float at, IEnumerator routine)> waiting = new List<(float, IEnumerator)>();

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), routine));
        }

        /// <summary>Moves the clock on and resumes each coroutine whose wait is over.</summary>
        public static void Advance(float seconds)
        {
            time += seconds;
            foreach (var wait in waiting.FindAll(w => w.at <= time))
            {
                waiting.Remove(wait);
                Run(wait.routine);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Button : Component { }
}

// A stand-in for Unity's player: the host side that runs frames over the scene's objects, with the
// engine's clock, input, screen, camera, sound and renderer as plain stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Each scene's objects are built by the host's code, under the scene's build index.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int sceneIndex;
        internal static int? nextScene;
        internal static int frameCount;
        internal static readonly List<(GameObject gameObject, float time)> destroying = new List<(GameObject, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static float time => frameCount * Time.deltaTime;

        public static void LoadScene(int index)
        {
            objects.Clear();
            destroying.Clear();
            touching.Clear();
            nextScene = null;
            sceneIndex = index;
            scenes[index]();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                frameCount++;
                List<GameObject> live = objects.FindAll(o => o.activeSelf);
                List<MonoBehaviour> behaviours = live.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                foreach (Rigidbody2D body in live.SelectMany(o => o.GetComponents<Rigidbody2D>()))
                {
                    body.transform.position += body.velocity * Time.deltaTime;
                }
                Contacts(live);
                foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.started))
                {
                    Send(behaviour, "Update");
                }
                behaviours.ForEach(behaviour => behaviour.RunCoroutines());
                foreach (var item in destroying.FindAll(item => item.time <= time + 0.0001f))
                {
                    destroying.Remove(item);
                    Remove(item.gameObject);
                }
                if (nextScene != null)
                {
                    LoadScene(nextScene.Value);
                }
            }
        }

        static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            gameObject.transform.children.ForEach(child => Remove(child.gameObject));
        }

        // Sends each pair of colliders that begin to overlap in this frame its trigger or collision.
        static void Contacts(List<GameObject> live)
        {
            List<Collider2D> colliders = live.SelectMany(o => o.GetComponents<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    float overlapX = (a.bounds.size.x + b.bounds.size.x) / 2 - Math.Abs(a.bounds.center.x - b.bounds.center.x);
                    float overlapY = (a.bounds.size.y + b.bounds.size.y) / 2 - Math.Abs(a.bounds.center.y - b.bounds.center.y);
                    if (overlapX <= 0 || overlapY <= 0)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                        continue;
                    }
                    foreach (Rigidbody2D body in a.GetComponents<Rigidbody2D>().Concat(b.GetComponents<Rigidbody2D>()))
                    {
                        if (overlapX < overlapY)
                        {
                            body.velocity.x = -body.velocity.x;
                        }
                        else
                        {
                            body.velocity.y = -body.velocity.y;
                        }
                    }
                    SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                    SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                }
            }
            touching = now;
        }

        static void SendAll(GameObject gameObject, string method, object argument)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                Send(behaviour, method, argument);
            }
        }

        // Calls the behaviour's method of that name, private ones included, as Unity finds them.
        static void Send(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s in this stub, so every frame adds the same step; Unity's deltaTime is
        /// the measured length of the previous frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public enum KeyCode
    {
        A,
        D,
        LeftArrow,
        RightArrow,
        LeftShift,
        RightShift
    }

    public static class Input
    {
        // The frame in which each held key was first held.
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        static Dictionary<string, (KeyCode negative, KeyCode positive)> axes;

        public static void Hold(KeyCode key)
        {
            held.TryAdd(key, Engine.frameCount + 1);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.ContainsKey(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.TryGetValue(key, out int frame) && frame == Engine.frameCount;
        }

        /// <summary>
        /// Jumps straight to -1, 0 or 1 from the two keys in this stub; Unity's GetAxis for
        /// keyboard axes moves toward that value over time by the axis's sensitivity and gravity.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            (KeyCode negative, KeyCode positive) = Axes()[axisName];
            return (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
        }

        // The axes of the project's ProjectSettings/InputManager.asset, which the build copies beside the program.
        static Dictionary<string, (KeyCode, KeyCode)> Axes()
        {
            if (axes == null)
            {
                axes = new Dictionary<string, (KeyCode, KeyCode)>();
                string axis = null;
                string negative = null;
                // Only negativeButton and positiveButton are read, so alternate keys set in the
                // asset do nothing here, unlike Unity.
                foreach (string line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "InputManager.asset")))
                {
                    string[] pair = line.Trim().Split(": ", 2);
                    if (pair[0] == "m_Name")
                    {
                        axis = pair[1];
                    }
                    else if (pair[0] == "negativeButton")
                    {
                        negative = pair[1];
                    }
                    else if (pair[0] == "positiveButton")
                    {
                        axes[axis] = (Key(negative), Key(pair[1]));
                    }
                }
            }
            return axes;
        }

        // Unity names a letter key by its letter and an arrow key by its direction.
        static KeyCode Key(string name)
        {
            return Enum.TryParse(name, true, out KeyCode key) ? key : Enum.Parse<KeyCode>(name + "Arrow", true);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool quitRequested { get; private set; }

        /// <summary>
        /// Only sets a flag that the host loop reads; Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    // A display stand-in of 1920 x 1080 pixels.
    public static class Screen
    {
        /// <summary>
        /// A fixed size here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    // An orthographic camera of size 5: the screen's height is 10 world units.
    public class Camera : Component
    {
        const float size = 5;

        public static Camera main => Engine.objects.Find(o => o.activeSelf && o.CompareTag("MainCamera") && o.GetComponent<Camera>() != null)?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(transform.position.x + (position.x / Screen.width * 2 - 1) * size * aspect, transform.position.y + (position.y / Screen.height * 2 - 1) * size, position.z);
        }
    }

    // A sound device stand-in: playing only says on the console which source of which object played.
    public class AudioSource : Component
    {
        /// <summary>
        /// Plays nothing here: it prints the object's name and this source's index among its
        /// AudioSources, where Unity would play the source's clip.
        /// </summary>
        public void Play()
        {
            Debug.Log("sound: " + name + " " + Array.IndexOf(GetComponents<AudioSource>(), this));
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
    }
}

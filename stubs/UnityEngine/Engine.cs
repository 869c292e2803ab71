// Stand-in for the Unity engine (not Unity): the frame loop that the host steps, and the engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    // The host's side: it builds each scene through builder and steps the frames.
    public static class Engine {
        public static Action<string> builder;
        public static bool quit;
        public static int frames;
        internal static string pendiente;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Rutina> rutinas = new List<Rutina>();
        internal static readonly List<(GameObject obj, float t)> destroys = new List<(GameObject, float)>();

        internal class Rutina {
            public MonoBehaviour owner;
            public IEnumerator it;
            public float wake;
        }

        public static IReadOnlyList<GameObject> Roots => roots;

        // Keeps the object out of the scene, as an asset to instantiate.
        public static GameObject Prefab(GameObject go) {
            roots.Remove(go);
            return go;
        }

        // The scene's objects go and the builder makes the named scene; its behaviours start.
        public static void Load(string scene) {
            roots.Clear();
            behaviours.Clear();
            rutinas.Clear();
            destroys.Clear();
            builder(scene);
            Starts();
        }

        // One frame of Time.deltaTime; typed holds the characters typed in it.
        public static void Frame(string typed = "") {
            Input.inputString = typed;
            Starts();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Llamar("Update");
            foreach (Rutina r in rutinas.ToArray())
                if (!r.owner.gameObject.enEscena) rutinas.Remove(r);
                else if (Time.time >= r.wake - 0.001f) Avanzar(r);
            foreach ((GameObject obj, float t) d in destroys.ToArray())
                if (Time.time >= d.t - 0.001f) {
                    destroys.Remove(d);
                    d.obj.transform.SetParent(null);
                    roots.Remove(d.obj);
                }
            behaviours.RemoveAll(b => !b.gameObject.enEscena);
            Input.inputString = "";
            frames++;
            if (pendiente != null) {
                string escena = pendiente;
                pendiente = null;
                Load(escena);
            }
        }

        static void Starts() {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
                    b.started = true;
                    b.Llamar("Start");
                }
        }

        internal static void Avanzar(Rutina r) {
            if (r.it.MoveNext()) r.wake = Time.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
            else rutinas.Remove(r);
        }
    }

    public static class Time {
        public static float deltaTime => 0.02f;
        public static float time => Engine.frames * deltaTime;
    }

    public static class Input {
        public static string inputString { get; internal set; } = "";
        public static bool anyKeyDown => inputString != "";
    }

    public static class Application {
        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random {
        static readonly System.Random r = new System.Random();
        // Leaves out max.
        public static int Range(int min, int max) => r.Next(min, max);
        // Takes both ends, also given reversed.
        public static float Range(float min, float max) => min + (float)(r.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
    }

    public static class Resources {
        // The prefabs that the host registered, by path.
        public static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        public static Object Load(string path) => prefabs[path];
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // The scene changes at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.pendiente = sceneName; }
    }
}

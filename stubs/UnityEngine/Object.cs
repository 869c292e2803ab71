// Stand-in for the Unity engine (not Unity): objects in a tree, their components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        // Copies the prefab, its children and its components with their field values into the scene.
        public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation) {
            GameObject copia = Copiar(original, null);
            copia.name = original.name + "(Clone)";
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            return copia;
        }

        static GameObject Copiar(GameObject o, Transform padre) {
            GameObject c = new GameObject(o.name);
            c.SetActive(o.activeSelf);
            if (padre != null) c.transform.SetParent(padre);
            c.transform.position = o.transform.position;
            c.transform.localScale = o.transform.localScale;
            c.transform.rotation = o.transform.rotation;
            foreach (Component comp in o.GetComponents<Component>())
                if (!(comp is Transform)) c.Agregar(comp.Copia());
            foreach (Transform hijo in o.transform.hijos) Copiar(hijo.gameObject, c.transform);
            return c;
        }

        // The object leaves the scene t seconds from now.
        public static void Destroy(Object obj, float t) {
            // Only GameObjects are handled here, whereas Unity's Destroy also removes a single
            // component.
            Engine.destroys.Add((obj as GameObject, Time.time + t));
        }
    }

    public class GameObject : Object {
        public Transform transform;
        bool activo = true;
        readonly List<Component> componentes = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);
        internal bool enEscena => transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.enEscena;

        public void SetActive(bool value) { activo = value; }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            Agregar(c);
            return c;
        }

        internal void Agregar(Component c) {
            c.gameObject = this;
            componentes.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => componentes.OfType<T>().ToArray();

        // Calls the named method, private or not, on every behaviour of the object.
        public void SendMessage(string methodName) {
            // A behaviour without the method is skipped silently, where Unity by default logs an
            // error.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) b.Llamar(methodName);
        }

        // Finds an active object of the scene by name.
        public static GameObject Find(string name) {
            // Matches by name only, whereas Unity's Find treats a name containing slashes as a
            // path.
            foreach (GameObject r in Engine.roots) {
                GameObject g = Buscar(r, name);
                if (g != null) return g;
            }
            return null;
        }

        static GameObject Buscar(GameObject g, string name) {
            if (!g.activeSelf) return null;
            if (g.name == name) return g;
            foreach (Transform t in g.transform.hijos) {
                GameObject h = Buscar(t.gameObject, name);
                if (h != null) return h;
            }
            return null;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copia() => (Component)MemberwiseClone();
    }

    public class Transform : Component {
        public Vector2 position;
        public Vector2 localScale = new Vector2(1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        internal readonly List<Transform> hijos = new List<Transform>();

        public int childCount => hijos.Count;
        public Transform GetChild(int index) => hijos[index];

        public void SetParent(Transform p) {
            if (parent == null) Engine.roots.Remove(gameObject); else parent.hijos.Remove(this);
            parent = p;
            if (p == null) Engine.roots.Add(gameObject); else p.hijos.Add(this);
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        internal override Component Copia() {
            MonoBehaviour b = (MonoBehaviour)base.Copia();
            b.started = false;
            return b;
        }

        // Start, Update and OnMouseDown are found by name, as the engine does.
        internal void Llamar(string metodo) {
            MethodInfo m = GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) ((Action)Delegate.CreateDelegate(typeof(Action), this, m))();
        }

        // Runs the coroutine up to its first yield, then on in the frames to come.
        public void StartCoroutine(IEnumerator routine) {
            Engine.Rutina r = new Engine.Rutina { owner = this, it = routine };
            Engine.rutinas.Add(r);
            Engine.Avanzar(r);
        }

        public static void print(object message) => Debug.Log(message);
    }
}

// Stand-in for the Unity engine (not Unity): values, sprites, animators and the UI; the host shows them as text.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    // A rotation kept as its Euler angles.
    public struct Quaternion {
        public float x, y, z;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, int> enteros = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { enteros[name] = value; }
        public int GetInteger(string name) => enteros.TryGetValue(name, out int v) ? v : 0;
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text = "";
    }

    // Setting a new value calls the listeners, as onValueChanged does.
    public class Toggle : Component {
        bool valor;
        public event Action<bool> onValueChanged;
        public bool isOn {
            get => valor;
            set { if (value != valor) { valor = value; onValueChanged?.Invoke(value); } }
        }
    }

    public class Dropdown : Component {
        int valor;
        public List<string> options = new List<string>();
        public event Action<int> onValueChanged;
        public int value {
            get => valor;
            set { if (value != valor) { valor = value; onValueChanged?.Invoke(value); } }
        }
    }
}

// The example host: does the engine's host part on the stand-in, reading the user's actions from standard input,
// one a line, and showing the screen as text.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    public static void Main() {
        // The builder has to be set before the first Load, because Load calls it to make the
        // scene.
        Engine.builder = Escenas.Construir;
        Engine.Load("Main");
        // Reads one action per line until input ends or something calls Application.Quit.
        string linea;
        while (!Engine.quit && (linea = Console.ReadLine()) != null) Accion(linea);
    }

    // wait S, click NAME, type TEXT, enter, toggle NAME, select NAME N, show.
    public static void Accion(string linea) {
        // Only the first word is split off, so the argument keeps its own spaces.
        string[] p = linea.Trim().Split(' ', 2);
        string arg = p.Length > 1 ? p[1] : "";
        switch (p[0]) {
            case "wait":
                // Steps round(S / 0.02) frames, so "wait 3.1" gives 155, and stops early on quit.
                // Invariant culture makes "3.1" parse the same everywhere.
                for (int i = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / Time.deltaTime); i > 0 && !Engine.quit; i--) Engine.Frame();
                break;
            case "click":
                // A name that is absent or inactive sends nothing, but a frame still runs, and
                // that frame applies any scene change the click asked for.
                GameObject.Find(arg)?.SendMessage("OnMouseDown");
                Engine.Frame();
                break;
            case "type":
                // Runs one frame per character, with that character alone as Input.inputString.
                foreach (char c in arg) Engine.Frame(c.ToString());
                break;
            case "enter":
                Engine.Frame("\n");
                break;
            case "toggle":
                // No frame is stepped here, because the stub Toggle calls its listeners inside the
                // setter.
                Toggle t = GameObject.Find(arg).GetComponent<Toggle>();
                t.isOn = !t.isOn;
                break;
            case "select":
                string[] s = arg.Split(' ');
                // Setting the value the dropdown already holds fires no listener.
                GameObject.Find(s[0]).GetComponent<Dropdown>().value = int.Parse(s[1]);
                break;
            case "show":
                Console.Write(Pantalla());
                break;
            default:
                Console.WriteLine("? " + linea);
                break;
        }
    }

    // Every active object, indented under its parent, with what it shows.
    public static string Pantalla() {
        StringBuilder sb = new StringBuilder("-- t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
        // The volume appears only once some code has set "volume" on the shared mixer.
        if (Escenas.mixer.audioMixer.GetFloat("volume", out float volumen)) sb.Append(" volume " + volumen + " dB");
        sb.AppendLine();
        foreach (GameObject g in Engine.Roots) Mostrar(g, "", sb);
        return sb.ToString();
    }

    static void Mostrar(GameObject g, string sangria, StringBuilder sb) {
        // An inactive object hides its whole subtree.
        if (!g.activeSelf) return;
        Transform t = g.transform;
        sb.Append(sangria + g.name);
        // Position, scale x and rotation z appear only when they differ from their defaults.
        if (t.position.x != 0 || t.position.y != 0) sb.Append(FormattableString.Invariant($" at ({t.position.x}, {t.position.y})"));
        if (t.localScale.x != 1) sb.Append(FormattableString.Invariant($" scale {t.localScale.x}"));
        if (t.rotation.z != 0) sb.Append(FormattableString.Invariant($" rot {t.rotation.z}"));
        foreach (Component c in g.GetComponents<Component>()) {
            switch (c) {
                case Text x: sb.Append(" \"" + x.text + "\""); break;
                case SpriteRenderer x when x.sprite != null: sb.Append(" [" + x.sprite.name + "]"); break;
                case Animator x: sb.Append(" anim " + (x.enabled ? "on" : "off") + " puntos " + x.GetInteger("puntos")); break;
                case AudioSource x when x.isPlaying: sb.Append(" plays " + x.clip?.name + (x.loop ? " (loop)" : "")); break;
                case Canvas x: sb.Append(" canvas " + (x.enabled ? "on" : "off")); break;
                case Toggle x: sb.Append(x.isOn ? " [x]" : " [ ]"); break;
                case Dropdown x: sb.Append(" <" + x.options[x.value] + ">"); break;
            }
        }
        sb.AppendLine();
        // Children follow their parent, indented two more spaces.
        for (int i = 0; i < t.childCount; i++) Mostrar(t.GetChild(i).gameObject, sangria + "  ", sb);
    }
}

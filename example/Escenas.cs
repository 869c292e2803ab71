// The example host's scenes, built in code with the objects, names, children and inspector values that the
// scripts look for; art and sound are blank placeholders that carry only a name.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from scratch on every load. Engine.Load empties the scene's roots and then
/// calls Construir through Engine.builder, so only the static mixer and the Resources.prefabs
/// entries outlast a scene change.
/// </summary>
public static class Escenas {
    // The mixer is an asset: one for every scene.
    public static readonly AudioMixerGroup mixer = new AudioMixerGroup { name = "Master", audioMixer = new AudioMixer() };

    public static void Construir(string escena) {
        // A scene name with no case builds nothing and leaves an empty scene.
        switch (escena) {
            case "Main": EscenaMain(); break;
            case "Options": EscenaOptions(); break;
            case "Game": EscenaGame(); break;
        }
    }

    static void EscenaMain() {
        Obj("txtMode", Obj("UI").AddComponent<startSceneUI>().gameObject).AddComponent<Text>();
        GameObject records = Obj("Records");
        // The Main scene's EndScene gets scene 1, while the one under GameOver in the Game scene
        // keeps the field's default.
        records.AddComponent<EndScene>().scene = 1;
        // Three Text children of Records that scripts find by these names; each Text starts empty
        // until a script fills it.
        foreach (string n in new[] { "Player1", "Player2", "Player3" }) Obj(n, records).AddComponent<Text>();
        highScore estrellas = Obj("Estrellas").AddComponent<highScore>();
        // Both star prefabs get destroyStar and are kept out of the scene, so only their
        // instantiated copies ever appear.
        estrellas.estrella = Prefab("estrella", true);
        estrellas.Lovely = Prefab("Lovely", true);
        Personajes();
        Obj("Init").AddComponent<Init>();
        Boton("btnPlay", "Game");
        Boton("btnOptions", "Options");
        // btnExit's target "Escape" has no case in Construir; the tests expect clicking it to set
        // Engine.quit.
        Boton("btnExit", "Escape");
    }

    static void EscenaOptions() {
        GameObject musica = Musica("musicMain");
        Options opciones = Obj("Options").AddComponent<Options>();
        opciones._normalBack = Spr("normal");
        opciones._candyBack = Spr("candy");
        opciones.musica = musica;
        // The Toggle and Dropdown listeners ignore the new value, and the stub fires them only
        // when the value actually changes.
        Obj("musicToggle").AddComponent<Toggle>().onValueChanged += _ => opciones.changeMusic();
        Dropdown modo = Obj("Mode").AddComponent<Dropdown>();
        // The option order fixes the indices as 0 Normal, 1 Quiet and 2 Candy, the same CANDY
        // values the tests use.
        modo.options.AddRange(new[] { "Normal", "Quiet", "Candy" });
        modo.onValueChanged += _ => opciones.changeCandy();
        Obj("scenario", null, "normal");
        Boton("btnBack", "Main");
    }

    static void EscenaGame() {
        Musica("musicMain", "musicCuentaAtras", "musicVictoria");
        Game game = Obj("Game").AddComponent<Game>();
        // For 1 to 3, index i holds the sprite named i, and index 0 holds "go".
        game.cuentaAtrasN = Sprites("go", "1", "2", "3");
        game.sangre = Prefab("sangre", false);
        game.salpica = Prefab("salpica", false);
        game.ondasConejo = Obj("ondasConejo", null, "ondas");
        game.ondasOso = Obj("ondasOso", null, "ondas");
        game.espacioConejo = Obj("espacioConejo", null, "espacio");
        game.espacioOso = Obj("espacioOso", null, "espacio");
        // These are hidden at build time; GameObject.Find skips inactive objects, so they count as
        // absent until a script activates them.
        foreach (GameObject g in new[] { game.ondasConejo, game.ondasOso, game.espacioConejo, game.espacioOso }) g.SetActive(false);
        game._normal_Background = Spr("normal");
        game._candy_Background = Spr("candy");
        Obj("escenario", null, "normal");
        Obj("cuentaAtras", null, "3");
        Obj("Micro").AddComponent<AudioSC>();
        Personajes();
        // numeros[d] is the sprite named after digit d, and both score counters share it.
        Sprite[] numeros = Sprites("0", "1", "2", "3", "4", "5", "6", "7", "8", "9");
        for (int jugador = 1; jugador <= 2; jugador++) {
            // Player 1 is the rabbit and player 2 the bear. Under each meter the dial is child 0
            // and the needle child 1, which the tests read for the needle's rotation.
            velScript vel = Obj(jugador == 1 ? "velConejo" : "velOso", null, "velocimetro").AddComponent<velScript>();
            vel.jugador = jugador;
            Obj("dial", vel.gameObject, "dial");
            Obj("aguja", vel.gameObject, "aguja");
            GestorPuntuaciones puntos = Obj(jugador == 1 ? "puntosConejo" : "puntosOso").AddComponent<GestorPuntuaciones>();
            puntos.jugador = jugador;
            puntos.numeros = numeros;
            // i takes the values 1, 10, 100, 1000, 10000 and 100000, giving six digit children
            // with child 0 as the units. Only the units child starts out showing 0.
            for (int i = 1; i <= 100000; i *= 10) Obj("x" + i, puntos.gameObject).AddComponent<SpriteRenderer>().sprite = i == 1 ? numeros[0] : null;
        }
        // Resources.prefabs is static, so each Game load overwrites these two entries rather than
        // adding new ones.
        Resources.prefabs["Prefabs/great"] = Prefab("great", true);
        Resources.prefabs["Prefabs/lovely"] = Prefab("lovely", true);
        GameObject gameOver = Obj("GameOver");
        gameOver.AddComponent<EndScene>();
        GameObject campos = Obj("UIFields", gameOver);
        campos.AddComponent<Canvas>();
        Obj("txtName", campos).AddComponent<Text>().text = "PLAYER";
        Obj("txtScore", campos).AddComponent<Text>();
        Boton("btnEnd", "Main", gameOver);
        Boton("btnRetry", "Game", gameOver);
    }

    // Conejo: 0 head, 1 body whose child 0 is the shield, 2 the death sprite; Oso: the same, but the body's
    // child 2 holds the shield.
    static void Personajes() {
        Obj("escudo", Personaje<ConejoAnimation>("Conejo"), "escudoConejo");
        GameObject cuerpo = Personaje<OsoAnimation>("Oso");
        Obj("brazoIzq", cuerpo, "brazoOso");
        Obj("brazoDer", cuerpo, "brazoOso");
        Obj("escudo", Obj("mano", cuerpo, "manoOso"), "escudoOso");
    }

    /// <summary>
    /// Each character gets its children in a fixed order: head 0, body 1, death 2. Each child has a
    /// sprite named after its part and the character, and the death child starts hidden.
    /// </summary>
    static GameObject Personaje<T>(string nombre) where T : Component, new() {
        GameObject personaje = Obj(nombre);
        personaje.AddComponent<T>();
        Obj("cabeza", personaje, "cabeza" + nombre).AddComponent<Animator>();
        GameObject cuerpo = Obj("cuerpo", personaje, "cuerpo" + nombre);
        cuerpo.AddComponent<Animator>();
        Obj("muerte", personaje, "muerte" + nombre).SetActive(false);
        return cuerpo;
    }

    // musicControl with one child AudioSource for each clip named.
    static GameObject Musica(params string[] fuentes) {
        GameObject musica = Obj("musica");
        musicControl control = musica.AddComponent<musicControl>();
        control.mixer = mixer;
        control.musicNormal = Clip("musicNormal");
        control.musicCandy = Clip("musicCandy");
        control.victoriaLoop = Clip("victoriaLoop");
        // musicMain gets no clip here; every other source gets a clip with the source's own name.
        foreach (string f in fuentes) Obj(f, musica).AddComponent<AudioSource>().clip = f == "musicMain" ? null : Clip(f);
        return musica;
    }

    static GameObject Obj(string nombre, GameObject padre = null, string sprite = null) {
        GameObject go = new GameObject(nombre);
        // A new GameObject enters the root list, and SetParent moves it from there to under the
        // parent.
        if (padre != null) go.transform.SetParent(padre.transform);
        if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = Spr(sprite);
        return go;
    }

    static GameObject Prefab(string nombre, bool estrella) {
        GameObject p = Obj(nombre, null, nombre);
        if (estrella) p.AddComponent<destroyStar>();
        // The prefab is built as a normal object and then taken out of the roots by Engine.Prefab,
        // so neither Find nor the host's screen ever shows the prefab itself.
        return Engine.Prefab(p);
    }

    static void Boton(string nombre, string escena, GameObject padre = null) {
        // Every button shows the "boton" sprite, and the host clicks one by sending OnMouseDown to
        // its behaviours.
        Obj(nombre, padre, "boton").AddComponent<LoadScene>().SceneToLoad = escena;
    }

    /// <summary>
    /// Each call makes a new Sprite, so two sprites with the same name are still different objects;
    /// the host and the tests compare only names.
    /// </summary>
    static Sprite Spr(string nombre) => new Sprite { name = nombre };
    static AudioClip Clip(string nombre) => new AudioClip { name = nombre };
    static Sprite[] Sprites(params string[] nombres) => System.Array.ConvertAll(nombres, Spr);
}

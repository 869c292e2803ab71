using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs, through the example host's scenes and actions, on the stand-in engine.
public class JobTests {
    // A fresh PlayerPrefs file with the mode, a WAV of (seconds, amplitude) parts of a 440 Hz tone, then the scene.
    static void Cargar(string escena, int candy, params (double segundos, double amplitud)[] partes) {
        // A new path makes PlayerPrefs reload from the new temp file, which is empty, so every
        // earlier key is gone. CANDY is only set in memory, not saved.
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
        PlayerPrefs.SetInt("CANDY", candy);
        List<short> muestras = new List<short>();
        foreach ((double segundos, double amplitud) in partes)
            for (int i = 0; i < segundos * 44100; i++) muestras.Add((short)(amplitud * 32767 * Math.Sin(2 * Math.PI * 440 * i / 44100)));
        string wav = Path.GetTempFileName();
        using (BinaryWriter w = new BinaryWriter(File.Create(wav))) {
            w.Write("RIFF"u8);
            // The RIFF size counts 36 bytes for "WAVE", the 24-byte fmt chunk and the data header,
            // plus the sample bytes.
            w.Write(36 + muestras.Count * 2);
            w.Write("WAVEfmt "u8);
            // The fmt body is written as five ints: size 16; PCM format 1 with 1 channel in the
            // high half; 44100 Hz; 88200 bytes a second; block align 2 with 16 bits in the high
            // half.
            foreach (int v in new[] { 16, 1 | 1 << 16, 44100, 88200, 2 | 16 << 16 }) w.Write(v);
            w.Write("data"u8);
            w.Write(muestras.Count * 2);
            muestras.ForEach(w.Write);
        }
        // This must be set before Load, because Load's Start calls open the microphone and read
        // this file.
        Environment.SetEnvironmentVariable("MICROPHONE_WAV", wav);
        // A previous test may have quit through btnExit, and Host.Accion's waits stop while quit
        // is set.
        Engine.quit = false;
        Engine.builder = Escenas.Construir;
        Engine.Load(escena);
    }

    static Game Partida => GameObject.Find("Game").GetComponent<Game>();
    /// <summary>
    /// Find sees only active objects, so Activo is false both for a missing object and for an
    /// inactive one.
    /// </summary>
    static T De<T>(string nombre) => GameObject.Find(nombre).GetComponent<T>();
    static bool Activo(string nombre) => GameObject.Find(nombre) != null;
    static string Sprite(string nombre) => De<SpriteRenderer>(nombre).sprite.name;
    /// <summary>
    /// Gives NaN until some code has set "volume" on the shared mixer.
    /// </summary>
    static float Volumen() => Escenas.mixer.audioMixer.GetFloat("volume", out float v) ? v : float.NaN;

    // The digits that a damage counter shows, most significant first.
    static string Digitos(string contador, int cifras) {
        Transform t = GameObject.Find(contador).transform;
        // Child 0 holds the units, so reading children cifras-1 down to 0 goes most significant
        // first. For a damage of 4321 with cifras 4, children 3, 2, 1, 0 read "4321".
        return string.Concat(Enumerable.Range(0, cifras).Reverse().Select(i => t.GetChild(i).GetComponent<SpriteRenderer>().sprite.name));
    }

    // Quiet mode; a 2-second shout in player 1's turn kills the bear.
    static Game Muerte() {
        // wait 7 is 350 frames, so the silent second after the shout has passed when the checks
        // run.
        Cargar("Game", 1, (4, 0), (2, 0.5), (1, 0));
        Host.Accion("wait 7");
        return Partida;
    }

    [Fact]
    public void MainScreenShowsModeTopThreeAndStars() {
        Cargar("Main", 2);
        string pantalla = Host.Pantalla();
        Assert.Contains("txtMode \"You are playing Candy Mode\"", pantalla);
        Assert.Contains("Player1 \"Player1 - 5000\"", pantalla);
        Assert.Contains("Player2 \"Player2 - 3000\"", pantalla);
        Assert.Contains("Player3 \"Player3 - 1000\"", pantalla);
        Assert.False(Activo("escudo"));
        // Two seconds of frames give the Main scene time to instantiate stars, each expected
        // outside the x band from -1.84 to 1.68.
        Host.Accion("wait 2");
        GameObject[] estrellas = Engine.Roots.Where(g => g.name == "estrella(Clone)" || g.name == "Lovely(Clone)").ToArray();
        Assert.InRange(estrellas.Length, 2, 3);
        Assert.All(estrellas, e => Assert.False(e.transform.position.x > -1.84f && e.transform.position.x < 1.68f));
    }

    [Fact]
    public void ButtonsLoadTheirScenesAndExitQuits() {
        Cargar("Main", 0);
        // The click's frame ends with the pending scene load, so the Options scene is already
        // built on the next line.
        Host.Accion("click btnOptions");
        Assert.True(Activo("musicToggle"));
        Host.Accion("click btnBack");
        Assert.False(Engine.quit);
        Host.Accion("click btnExit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void OptionsSaveMuteAndModeAndOpenWithThem() {
        Cargar("Options", 0);
        // Neither action steps a frame; the stub setters call the listeners at once, so the prefs
        // and the volume have already changed below.
        Host.Accion("toggle musicToggle");
        Host.Accion("select Mode 2");
        Assert.Equal((1, 2), (PlayerPrefs.GetInt("MUSIC"), PlayerPrefs.GetInt("CANDY")));
        Assert.Equal(-80, Volumen());
        Assert.Equal("candy", Sprite("scenario"));
        // Reloading without a frame shows that the Options scene reads both settings back. The
        // Contains check relies on the three objects being built one after another as roots.
        Engine.Load("Options");
        Assert.Contains("musicToggle [x]\nMode <Candy>\nscenario [candy]", Host.Pantalla());
        Host.Accion("toggle musicToggle");
        Assert.Equal(0, Volumen());
        // A mute set directly in the prefs must also reach the mixer when the Game scene starts.
        PlayerPrefs.SetInt("MUSIC", 1);
        Engine.Load("Game");
        Assert.Equal(-80, Volumen());
    }

    [Fact]
    public void MatchRunsCountdownThenAlternatingTurnsToATie() {
        Cargar("Game", 1);
        Game game = Partida;
        Assert.Equal((0, 5000, 5000), (game.gamestatus, game.J1, game.J2));
        Assert.Equal("3", Sprite("cuentaAtras"));
        Assert.True(De<AudioSource>("musicCuentaAtras").isPlaying);
        // 155 frames take the match past its countdown.
        Host.Accion("wait 3.1");
        Assert.Equal((1, 1), (game.gamestatus, game.ActualPlayer));
        Assert.False(Activo("cuentaAtras"));
        Assert.True(De<AudioSource>("musicMain").isPlaying);
        Assert.Equal("musicNormal", De<AudioSource>("musicMain").clip.name);
        Assert.Equal((1f, 2.5f), (GameObject.Find("Conejo").transform.localScale.x, GameObject.Find("Oso").transform.localScale.x));
        Assert.True(Activo("ondasConejo") && !Activo("ondasOso"));
        // At 16.1 seconds a silent microphone has dealt nothing, and the turn has passed to player
        // 2.
        Host.Accion("wait 13");
        Assert.Equal((1, 2), (game.gamestatus, game.ActualPlayer));
        Assert.Equal((2.5f, 1f), (GameObject.Find("Conejo").transform.localScale.x, GameObject.Find("Oso").transform.localScale.x));
        Assert.True(Activo("ondasOso") && !Activo("ondasConejo"));
        // At 77.6 seconds it is still player 2's turn; one second later the match is over with no
        // winner, since neither side took damage.
        Host.Accion("wait 61.5");
        Assert.Equal((1, 2), (game.gamestatus, game.ActualPlayer));
        Host.Accion("wait 1");
        Assert.Equal((2, 0), (game.gamestatus, game.WinnerPlayer));
        Assert.False(Activo("muerte"));
        Assert.True(De<AudioSource>("musicVictoria").isPlaying);

        // A second match in the same test, in Candy mode, checks that the starting score and the
        // background differ.
        Cargar("Game", 2);
        Assert.Equal((90000, "candy"), (Partida.J1, Sprite("escenario")));
        Host.Accion("wait 3.1");
        Assert.Equal("musicCandy", De<AudioSource>("musicMain").clip.name);
    }

    [Fact]
    public void ShoutSwingsTheNeedleAndDealsOneHitWithAStar() {
        // Normal mode, with 4 s of silence, a 1-second shout at amplitude 0.5, then silence. The
        // shout's loudness is its mean absolute sample times 100, about 0.318 × 100 ≈ 31.8, well
        // above the threshold of 5.
        Cargar("Game", 0, (4, 0), (1, 0.5), (2, 0));
        Game game = Partida;
        // 4.5 seconds is mid-shout: the needle swings and the head animates, but damage lands only
        // when the shout ends.
        Host.Accion("wait 4.5");
        Assert.InRange(GameObject.Find("velConejo").transform.GetChild(1).rotation.z, 30, 90);
        Assert.True(GameObject.Find("Conejo").transform.GetChild(0).GetComponent<Animator>().enabled);
        Assert.Equal(0, game.J2Damage);
        // At 5.5 seconds the shout has ended (at 5 s), and its whole damage has arrived as one
        // hit.
        Host.Accion("wait 1");
        int dano = game.J2Damage;
        Assert.InRange(dano, 1001, 15000);
        Assert.Equal(0, game.J1Damage);
        Assert.Equal(dano.ToString(), Digitos("puntosConejo", dano.ToString().Length));
        // The bear's body animator gets the damage as a whole-percent share of 15000, so 4500
        // gives 30.
        Assert.Equal(dano * 100 / 15000, GameObject.Find("Oso").transform.GetChild(1).GetComponent<Animator>().GetInteger("puntos"));
        // Exactly one star appears, placed at the rabbit's x.
        GameObject estrella = Engine.Roots.Single(g => g.name == "great(Clone)" || g.name == "lovely(Clone)");
        Assert.Equal(GameObject.Find("Conejo").transform.position.x, estrella.transform.position.x);
        // By now the star's timed destroy has taken it out of the roots.
        Host.Accion("wait 1.1");
        Assert.DoesNotContain(estrella, Engine.Roots);
    }

    [Fact]
    public void DeathEndsTheMatchAndOpensNameEntry() {
        Game game = Muerte();
        Assert.Equal((2, 1), (game.gamestatus, game.WinnerPlayer));
        Transform oso = GameObject.Find("Oso").transform;
        // The bear's death child shows and its body hides.
        Assert.True(oso.GetChild(2).gameObject.activeSelf && !oso.GetChild(1).gameObject.activeSelf);
        Assert.Equal(2, Engine.Roots.Count(g => g.name == "salpica(Clone)"));
        Assert.Single(Engine.Roots, g => g.name == "sangre(Clone)");
        Assert.True(De<Canvas>("UIFields").enabled);
        Assert.Equal(game.J2Damage.ToString(), De<UnityEngine.UI.Text>("txtScore").text);
        Assert.True(Activo("btnEnd") && Activo("btnRetry"));
        Assert.Equal(("musicVictoria", false), (De<AudioSource>("musicVictoria").clip.name, De<AudioSource>("musicMain").isPlaying));
        // After 3.3 more seconds the victory sound has switched to its looping clip.
        Host.Accion("wait 3.3");
        Assert.Equal(("victoriaLoop", true), (De<AudioSource>("musicVictoria").clip.name, De<AudioSource>("musicVictoria").loop));
    }

    [Fact]
    public void NameEntrySavesTheRecordAtItsPlaceAndATieWithTheThirdSavesNothing() {
        int puntos = Muerte().J2Damage;
        Host.Accion("type Bu1nny");
        Host.Accion("enter");
        // A new first place moves the old first and second down one place each and drops the old
        // third.
        Assert.Equal(("RBunny", puntos), (PlayerPrefs.GetString("HSN1"), PlayerPrefs.GetInt("HS1")));
        Assert.Equal(("Player1", 5000, "Player2", 3000), (PlayerPrefs.GetString("HSN2"), PlayerPrefs.GetInt("HS2"), PlayerPrefs.GetString("HSN3"), PlayerPrefs.GetInt("HS3")));
        Assert.False(De<Canvas>("UIFields").enabled);
        Host.Accion("click btnEnd");
        Assert.Contains("Player1 \"RBunny - " + puntos + "\"", Host.Pantalla());
        // Save has written the new name to the prefs file.
        Assert.Contains("RBunny", File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")));

        // HS3 is set equal to this damage; the same WAV replays in the next match, so its hit ties
        // the third place.
        PlayerPrefs.SetInt("HS1", 90000);
        PlayerPrefs.SetInt("HS2", 80000);
        PlayerPrefs.SetInt("HS3", puntos);
        // btnPlay loads the Game scene, and the microphone restarts from the start of the WAV.
        Host.Accion("click btnPlay");
        Host.Accion("wait 7");
        // The name entry opens even though this score will not be saved.
        Assert.True(De<Canvas>("UIFields").enabled);
        Host.Accion("type Oso");
        Host.Accion("enter");
        Assert.Equal(("Player2", puntos), (PlayerPrefs.GetString("HSN3"), PlayerPrefs.GetInt("HS3")));
    }

    [Fact]
    public void QuietStretchDealsNothingTurnEndDropsTheShoutAndPlayer2HitsBack() {
        // Quiet from 4 s to 7 s, loud from 12 s across the turn's end at 13 s, loud in player 2's turn from 18 s.
        Cargar("Game", 0, (4, 0), (3, 0.03), (5, 0), (3, 0.5), (3, 0), (1, 0.5), (3, 0));
        Game game = Partida;
        // At 12.5 s, the amplitude 0.03 stretch from 4 to 7 s had loudness near 0.0191 × 100 ≈
        // 1.9, below 5, so it dealt nothing; the loud stretch from 12 s has started the rabbit's
        // shout.
        Host.Accion("wait 12.5");
        Assert.True(GameObject.Find("Conejo").transform.GetChild(0).GetComponent<Animator>().enabled);
        Assert.Equal(0, game.J2Damage);
        // At 18.5 s, in player 2's turn and during its shout from 18 s, the bear's needle swings
        // the other way.
        Host.Accion("wait 6");
        Assert.InRange(GameObject.Find("velOso").transform.GetChild(1).rotation.z, -90, -30);
        Assert.True(GameObject.Find("Oso").transform.GetChild(0).GetComponent<Animator>().enabled);
        // The rabbit's shout across the turn's end at 13 s dealt nothing, while the bear's shout
        // ended at 19 s and hit player 1.
        Host.Accion("wait 1");
        Assert.Equal(0, game.J2Damage);
        Assert.InRange(game.J1Damage, 1001, 15000);
        Assert.Equal(game.J1Damage.ToString(), Digitos("puntosOso", game.J1Damage.ToString().Length));
    }
}

using UnityEngine;

/// <summary>
/// Reads the microphone: its loudness swings the needles, and each shout of the attacker during its
/// turn becomes one hit on the other player.
/// </summary>
public class AudioSC : MonoBehaviour {
    public float loudness;
    public float sensitivity = 100;
    public float threshold = 5;
    public float factor = 100;

    private Game _game;
    private AudioClip micro;
    private float[] muestras = new float[256]; //Ultimas muestras del micro
    private bool gritando = false;
    private float damage = 0; //Dano del grito en curso

	void Start () {
        _game = GameObject.Find("Game").GetComponent<Game>();
        micro = Microphone.Start(null, true, 1, 44100);
	}

	void Update () {
        //Loudness: media de la amplitud de las ultimas muestras
        int pos = Microphone.GetPosition(null) - muestras.Length;
        if (pos < 0) {
            pos += micro.samples;
        }
        micro.GetData(muestras, pos);
        float suma = 0;
        foreach (float m in muestras) {
            suma += System.Math.Abs(m);
        }
        loudness = suma / muestras.Length * sensitivity;

        //Grito del jugador en su turno
        if (_game.gamestatus == 1 && (_game.ActualPlayer == 1 || _game.ActualPlayer == 2)) {
            if (loudness >= threshold) {
                if (gritando == false) {
                    gritando = true;
                    if (_game.ActualPlayer == 1) {
                        GameObject.Find("Conejo").GetComponent<ConejoAnimation>().setStatus(2);
                    }
                    else {
                        GameObject.Find("Oso").GetComponent<OsoAnimation>().setStatus(2);
                    }
                }
                damage += loudness * Time.deltaTime * factor;
            }
            else if (gritando == true) {
                //Fin del grito: un golpe
                float golpe = damage;
                quitarEscudos();
                _game.DoDamage(golpe);
            }
        }
	}

    //Deja el grito en curso sin hacer dano
    public void quitarEscudos() {
        gritando = false;
        damage = 0;
    }
}

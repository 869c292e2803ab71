/*
 * Turns a player's meter needle by the microphone loudness read from the Micro object, but only
 * while that meter's player is Game's current player; at gamestatus 2, or on the other player's
 * turn, the needle rests at zero rotation.
 */
using UnityEngine;

public class velScript : MonoBehaviour
{
    private Game _game;
    private AudioSC _audio;
    private GameObject aguja;
    private GameObject puntuacion;
    public int jugador;

    // Use this for initialization
    void Start()
    {
        _game = GameObject.Find("Game").GetComponent<Game>();
        _audio = GameObject.Find("Micro").GetComponent<AudioSC>();
        aguja = this.transform.GetChild(1).gameObject;
        aguja.transform.rotation = Quaternion.Euler(0, 0, 0);

    }

    // Update is called once per frame
    void Update()
    {
        if (_game.gamestatus == 2)
            aguja.transform.rotation = Quaternion.Euler(0, 0, 0);
        else
        {
            if (jugador == 1)
            {
                if (_game.ActualPlayer == 1)
                {
                    // Integer division keeps whole steps: loudness 20 gives (int)300 / 60 = 5,
                    // which calcularPosicion turns into 30 degrees.
                    int loudness = (int)(_audio.loudness * 15) / 60;

                    float valorPostRotation = calcularPosicion(loudness);
                    aguja.transform.rotation = Quaternion.Euler(0, 0, valorPostRotation);
                }
                else
                {
                    aguja.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }

            if (jugador == 2)
            {
                if (_game.ActualPlayer == 2)
                {
                    int loudness = (int)(_audio.loudness * 15) / 60;

                    float valorPostRotation = calcularPosicion(loudness);
                    // Player 2's needle turns the opposite way, so its angle is negated.
                    aguja.transform.rotation = Quaternion.Euler(0, 0, -valorPostRotation);
                }
                else
                {
                    aguja.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
        }

    }

    /// <summary>
    /// Clamps the step to 0..15 and maps it to 0..90 degrees in whole 6-degree steps, since p * 90
    /// / 15 is integer math done before the float assignment.
    /// </summary>
    float calcularPosicion(int p)
    {
        if (p < 0) { p = 0; }
        if (p > 15) { p = 15; }
        float result = p * 90 / 15;
        return result;
    }
}

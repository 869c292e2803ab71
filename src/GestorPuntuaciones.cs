/*
 * Each frame it redraws a damage counter as digit sprites. When the acting player lands a hit of
 * 1000 or more, it spawns a great or lovely prefab above that player's character.
 */
using UnityEngine;

public class GestorPuntuaciones : MonoBehaviour {
    Game _game;

    GameObject star;

    public int jugador;

    public Sprite[] numeros; 

    void Start() {
        _game = GameObject.Find("Game").GetComponent<Game>();
    }

    void Update() {
        
            //Lanza estrella
        if (_game.gamestatus == 1 && _game.lastdamagedone >= 1000) {
            // Zeroing lastdamagedone makes each big hit spawn one star, not one per frame.
            _game.lastdamagedone = 0;
            // The int overload of Range excludes its maximum, so ran is 0 or 1.
            int ran = UnityEngine.Random.Range(0, 2);
            GameObject prefab;
            if (ran == 0) {
                prefab = Resources.Load("Prefabs/great") as GameObject;
            }
            else {
                prefab = Resources.Load("Prefabs/lovely") as GameObject;
            }

            if (_game.ActualPlayer == 1) {
                star = Instantiate(prefab, new Vector2(GameObject.Find("Conejo").transform.position.x, 0.5f), Quaternion.identity);
            }
            else {

                star = Instantiate(prefab, new Vector2(GameObject.Find("Oso").transform.position.x, 0.5f), Quaternion.identity);
            }
        }


        // The panel with jugador 1 shows J2Damage during player 1's turn, writing digits least
        // significant first: 3047 puts 7, 4, 0 and 3 on children 0 to 3. The do-while still writes
        // a single 0 for zero damage, and children past the digit count keep their old sprites.
        if(_game.ActualPlayer == 1 && jugador == 1){
            //Segundo Jugador


            int puntuacion = _game.J2Damage;
            int pos = 0;
            //Cambiar Numeros
            do{
                //Saca U
                int digito = puntuacion%10;

                //Cambia el Numero
                transform.GetChild(pos).GetComponent<SpriteRenderer>().sprite = numeros[digito]; //Numero a cambiar

                //Le quita un punto
                puntuacion = puntuacion/10;
                pos++;
            }while (puntuacion > 0);
        }

        // The other panel does the same with J1Damage during player 2's turn.
        if(_game.ActualPlayer == 2 && jugador == 2){
            //Primer Jugador

            int puntuacion = _game.J1Damage;
            int pos = 0;
            //Cambiar Numeros
            do{
                //Saca U
                int digito = puntuacion%10;

                //Cambia el Numero
                transform.GetChild(pos).GetComponent<SpriteRenderer>().sprite = numeros[digito]; //Numero a cambiar

                //Le quita un punto
                puntuacion = puntuacion/10;

                //Contador
                pos++;
            }while (puntuacion > 0);
        }


    }
}

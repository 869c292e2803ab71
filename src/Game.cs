/*
 * Runs a two-player match as a timed state machine: gamestatus 0 is a 3-second countdown, 1 is a
 * 10-second turn and 2 is the end. Update counts timeLeft down and calls RunTurn whenever it drops
 * below zero. RunTurn flips between countdown and turn, alternating ActualPlayer between 1 and 2
 * and repositioning the bear and rabbit through RefreshAnimations. DoDamage credits each hit to
 * the player who is not acting, and CheckDeaths ends the match once a player's damage reaches
 * their health. GameOver then plays the end scene and hands the result to EndScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game : MonoBehaviour {
    //Game Variables
    public int J1 = 100;
    public int J2 = 100;
    /// <summary>
    /// 0 while undecided; otherwise 1 or 2, the player who took less damage.
    /// </summary>
    public int WinnerPlayer = 0;
    public int J1Damage = 0;
    public int J2Damage = 0;
    public int ActualPlayer = 0;
    /// <summary>
    /// Starts at 1, so the first turn after the opening countdown belongs to player 1.
    /// </summary>
    private int NextPlayer = 1;
    /// <summary>
    /// 0 countdown, 1 a player's turn, 2 match over; GestorPuntuaciones also reads it.
    /// </summary>
    public int gamestatus = 0;
    //Private Game Variables
    private float timeLeft = 3; //Actual Turn counter
    private float turnsLeft = 1; //Quantity of times we execute the RunTurn Function
    /// <summary>
    /// Drops by one at the end of each player's turn, so 6 gives each player three turns.
    /// </summary>
    private float TotalTurns = 6; //Quantity of Turn left

    //Cuenta Atras
    public Sprite[] cuentaAtrasN; 
    private GameObject cuentaAtras;
    private bool cuentaAtrasActiva = true;
    public int lastdamagedone;
    /// <summary>
    /// Lets the end sequence run once, even though RunTurn keeps being called every frame after the
    /// match ends.
    /// </summary>
    private bool gameoverdone = false;
     
    //Animaciones
    private Vector2 posOso = new Vector2(9f,-3f);
    private Vector2 posConejo = new Vector2(-9f,-4.22f);
    private bool firstRun = true;

    GameObject oso;
    GameObject conejo;
    public GameObject sangre;
    public GameObject salpica;

    //Musica
    musicControl music;

    //Escudos
    public GameObject ondasConejo;
    public GameObject ondasOso;
    public GameObject espacioConejo;
    public GameObject espacioOso;



    //Audio Speech
    AudioSC asc;

	public Sprite _candy_Background;
	public Sprite _normal_Background;


	void Start () {
        music = GameObject.Find("musica").GetComponent<musicControl>();
        cuentaAtras = GameObject.Find("cuentaAtras");
        oso = GameObject.Find("Oso");
        conejo = GameObject.Find("Conejo");
        music.repCuentaAtras();
        //Micro

        asc = GameObject.Find("Micro").GetComponent<AudioSC>();
		GameObject.Find ("escenario").GetComponent<SpriteRenderer> ().sprite = _normal_Background;

        // CANDY is the mode saved by the options screen. 2 gives each player 90000 health, 100
        // turns and the candy background; 1 gives 5000 health; any other value gives 15000. Modes
        // other than 2 keep 6 turns.
        if(PlayerPrefs.GetInt("CANDY") == 2){
            J1=90000;
            J2=90000;
            TotalTurns = 100;
			GameObject.Find ("escenario").GetComponent<SpriteRenderer> ().sprite = _candy_Background;
        }
        else if(PlayerPrefs.GetInt("CANDY") == 1){
            J1=5000;
            J2=5000;
            TotalTurns=6;
        }
        else{
            J1=15000;
            J2=15000;
            TotalTurns=6;
        }

        music.setMusic(PlayerPrefs.GetInt("CANDY"));
	}
	
	// Update every frame
	void Update () {
        //Timer
        timeLeft -= Time.deltaTime;

        //Cuenta Atras
        if(cuentaAtrasActiva == true){
            // Picks the countdown sprite from the whole seconds left: 2.5 s shows index 3, 0.4 s
            // shows index 1, and the frame that first drops below zero shows index 0.
            cuentaAtras.GetComponent<SpriteRenderer>().sprite = cuentaAtrasN[(int) System.Math.Floor(timeLeft)+1];
        }

        //Mira si termina el turno
        if (timeLeft < 0) {
            //Esconde Cuenta Atras
            cuentaAtras.SetActive(false);
            cuentaAtrasActiva=false;

            // Runs on every frame while timeLeft is negative. The turn phases reset it to 3 or 10,
            // but the end phase leaves it below zero.
            RunTurn();
        }
	}

    //Lanza el turno
    void RunTurn() {
        // turnsLeft is only ever reset to 1 or 0, so each call finishes the current phase.
        turnsLeft = turnsLeft - 1;
        if (turnsLeft <= 0) {

            switch (gamestatus) {
                case 0:
                    //Cuenta Atras
                    //Lanza cancion si el juego no ha acabaado
                    if (firstRun == true) {
                        // The main track starts only on the first turn; later countdowns play
                        // repCuentaAtras from case 1.
                        music.repMainMusic();
                        firstRun = false;
                    }

                    gamestatus = 1;
                    timeLeft = 10;
                    turnsLeft = 1;
                    ActualPlayer = NextPlayer;
                    RefreshAnimations();
                break;

                case 1:
                    gamestatus = 0;
                    timeLeft = 3;
                    turnsLeft = 1;
                    // Queues the other player and clears ActualPlayer, so damage reported during
                    // the countdown is credited to nobody.
                    if(ActualPlayer == 1){
                        NextPlayer = 2;
                    }
                    else{
                        NextPlayer = 1;
                    }
                    ActualPlayer = 0;
                    //LAncza cuenta atras

                    //Jugadas Restantes
                    TotalTurns = TotalTurns - 1;
                    // After the last turn, timeLeft 0 makes the next frame call RunTurn again, and
                    // that call enters case 2.
                    if(TotalTurns <= 0){
                        gamestatus = 2;
                        timeLeft = 0;
                        turnsLeft =0;
                    }

					if (gamestatus != 2) {
						music.repCuentaAtras();
					}

                    cuentaAtras.SetActive(true);
                    cuentaAtrasActiva = true;

                    RefreshAnimations();
                break;

                case 2:
					// Case 2 is reached on every frame once the match is over.
					if (gameoverdone == false) {
                        ondasConejo.SetActive(false);
                        ondasOso.SetActive(false);
                        espacioConejo.SetActive(false);
                        espacioOso.SetActive(false);
						GameOver ();
						gameoverdone = true;

                        asc.quitarEscudos();
					}
                break;
            }
        }
        else {
            switch (gamestatus) {
                case 0:
                break;

                case 1:
                    timeLeft=10f;
                break;

                case 2:
                    timeLeft=0;
                break;
            }
        }
    }

    // a player done to damage, depending on wich player we done the damage.
    public void DoDamage(float Damage){


		if (gamestatus == 2) {
            //Game ended
		} else{
            // GestorPuntuaciones reads this to spawn a star for hits of 1000 or more, then resets
            // it to 0.
            lastdamagedone = (int)Damage;
            //Add Damage
            switch(ActualPlayer){
                // The acting player hurts the other one: player 1's hits add to J2Damage and
                // player 2's add to J1Damage. With ActualPlayer 0, nothing is added.
                case 1:
                    J2Damage=J2Damage+(int) Damage;
                break;

                case 2:
                    J1Damage=J1Damage+(int) Damage;
                break;
            }

            //Refresh Debug Counters
            RefreshCounters();
            //Refresh Animations
            RefreshAnimations();
            //Check Deaths
            CheckDeaths();
        }
    }

    //Refresh Debug Counters
    void RefreshCounters(){
    }

    //Refresh Animations
    void RefreshAnimations(){
        // The acting player stays small in their corner with shield status 1, while the opponent
        // moves to the centre at 2.5x scale. With no acting player, both return to their corners
        // in status 4 and every shield object is hidden.
        if(gamestatus == 2){
            //Game Ended
        }
        else{
            //BASED ON PLAYERS
		    switch(ActualPlayer){
                //CONEJO
                case 1:
                    //Oso
                    oso.transform.position=new Vector2(0f,1f);
                    oso.transform.localScale=new Vector2(2.5f,2.5f);
                    oso.GetComponent<OsoAnimation>().setStatus(0);
                    //Conejo
                    conejo.transform.position=posConejo;
                    conejo.transform.localScale=new Vector2(1f,1f);
                    conejo.GetComponent<ConejoAnimation>().setStatus(1);
                    //Shield
                    ondasConejo.SetActive(true);
                    espacioOso.SetActive(true);
                break;

                //OSO
                case 2:
                    //Conejo
                    conejo.transform.position=new Vector2(0f,-2f);
                    conejo.transform.localScale=new Vector2(2.5f,2.5f);
                    conejo.GetComponent<ConejoAnimation>().setStatus(0);
                    //Oso
                    oso.transform.position=posOso;
                    oso.transform.localScale=new Vector2(1f,1f);
                    oso.GetComponent<OsoAnimation>().setStatus(1);
                    //Shield
                    ondasOso.SetActive(true);
                    espacioConejo.SetActive(true);
                break;

                //NADIE
                case 0:
					//Conejo
					conejo.transform.position=posConejo;
					conejo.transform.localScale=new Vector2(1f,1f);
					conejo.GetComponent<ConejoAnimation>().setStatus(4);
					//Oso
					oso.transform.position=posOso;
					oso.transform.localScale=new Vector2(1f,1f);
					oso.GetComponent<OsoAnimation>().setStatus(4);
                    //Shield
                    ondasConejo.SetActive(false);
                    ondasOso.SetActive(false);
                    espacioConejo.SetActive(false);
                    espacioOso.SetActive(false);
                    asc.quitarEscudos();
                break;
            }
        }
    }

    //Check Deaths
    void CheckDeaths(){
        // The winner is the player with less damage, and equal totals go to player 1. For example,
        // J1Damage 15200 against J2Damage 9000 makes player 2 the winner.
        if(J1Damage >= J1 || J2Damage >= J2){
            //GAME ENDED, DEATH
            if(J1Damage > J2Damage){
                WinnerPlayer = 2;
            }
            else{
                WinnerPlayer = 1;
            }

            //Difusor
            cuentaAtrasActiva = false;

            // Zeroing the counters and calling RunTurn directly reaches case 2 in this same call,
            // so the end sequence starts at once.
            gamestatus = 2;
            timeLeft = 0;
            turnsLeft = 0;
            TotalTurns = 0;
            //Final Execution
            RunTurn();
        }
        else if(gamestatus == 2 && WinnerPlayer == 0){
            //Empate
            Debug.Log("aqui");
			if(J1Damage > J2Damage){
				WinnerPlayer = 2;
			}
			else if(J1Damage < J2Damage){
				WinnerPlayer = 1;
			}
		}
    }

    void GameOver(){
		if(gamestatus == 2 && WinnerPlayer == 0){
			CheckDeaths();
		}

        oso.transform.position=new Vector2(3f,0f);
        oso.transform.localScale=new Vector2(1f,1f);

        conejo.transform.position=new Vector2(-3f,-1f);
        conejo.transform.localScale=new Vector2(1f,1f);


        // Winner 1 makes the bear die, with the splashes at the bear's side; winner 2 makes the
        // rabbit die.
        switch(WinnerPlayer){
            case 1:
                GameObject.Find("Oso").GetComponent<OsoAnimation>().setStatus(3);
                conejo.GetComponent<ConejoAnimation>().setStatus(0);
                //Salpicadura
                Instantiate(salpica, new Vector2(2.78f,-0.34f+(-0.03f)), Quaternion.identity); 
                Instantiate(salpica, new Vector2(2.78f,-0.34f+(-0.03f)), Quaternion.Euler(0,180,0)); 
				//Sangre
                Instantiate(sangre, new Vector2(-5.52f,0.77f), Quaternion.identity); 

            break;

            case 2:
                GameObject.Find("Conejo").GetComponent<ConejoAnimation>().setStatus(3);
                oso.GetComponent<OsoAnimation>().setStatus(0);
                //Salpicadura
                Instantiate(salpica, new Vector2(-3.01f,-0.34f+(-0.03f)), Quaternion.identity);
				Instantiate(salpica, new Vector2(-3.01f,-0.34f+(-0.03f)), Quaternion.Euler(0,180,0));                 
				//Sangre
				Instantiate(sangre, new Vector2(-5.52f,0.77f), Quaternion.identity);
                break;
        }

		music.repVictoria ();

		// highscores
		EndScene escena_final =	GameObject.Find("GameOver").GetComponent<EndScene>();
		// CheckNewResult reads WinnerPlayer and the damage totals, so they must be final before
		// this call.
		escena_final.CheckNewResult ();

    }

}

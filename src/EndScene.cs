using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 1 shows the stored top three; any other value is the game over screen that offers name
/// entry.
/// </summary>
public class EndScene : MonoBehaviour {

	public int scene;

	private int HS1;
	private int HS2;
	private int HS3;

	private GameObject btnEnd;
	private GameObject btnRetry;

	private Canvas _UIFields;							//	Area de texto y boton para Insertar el Nuevo Record
	private Text _name;							//	Area de texto prara inFo usuario
	private Text _score;							//	Area de texto para la puntuacion

	private Text _pj1; //Player 1
	private Text _pj2; //Player 2
	private Text _pj3; //Player 3

	private string HSN1 = string.Empty;
	private string HSN2 = string.Empty;
	private string HSN3 = string.Empty;

	private Game _game;
	private bool _isNewResult;
	private string letra = string.Empty;

	private int value; //Valor a Comparar

	void Start () {
		// Loads scores first, which also seeds defaults on a fresh device before any text is
		// shown.
		getData ();
		//Get Values
		if(scene == 1){
			//Pantalla Principal
			//Get Objects
			_pj1 = GameObject.Find("Player1").GetComponent<Text>();
			_pj2 = GameObject.Find("Player2").GetComponent<Text>();
			_pj3 = GameObject.Find("Player3").GetComponent<Text>();
			//Set Texts
			_pj1.text = HSN1 + " - " + HS1;
			_pj2.text = HSN2 + " - " + HS2;
			_pj3.text = HSN3 + " - " + HS3;
		}
		else{
			//Pantalla Game Over
			//Get Objects
			_name = GameObject.Find("txtName").GetComponent<Text>();
			_score = GameObject.Find("txtScore").GetComponent<Text>();
			_UIFields = GameObject.Find ("UIFields").GetComponent<Canvas>();
			//Buttons
			btnEnd = GameObject.Find("btnEnd");
			btnRetry = GameObject.Find("btnRetry");
			//Others Scripts
			_game = GameObject.Find("Game").GetComponent<Game>();

			_isNewResult = false;					//	Deshabilitamos la Escritura
			PaintUI();								//	Ocultamos el Area de Texto
			btnEnd.SetActive(false);
			btnRetry.SetActive(false);
		}
	}

	//	Activa o desactiva el Area de Texto para Insertar
	private void PaintUI(){
		_UIFields.enabled = _isNewResult;
	}

	//	Funcion Publica que Comprueba si hemos obtenido un Nuevo Records
	public void CheckNewResult(){
		//Victoria o derrota
		_game = GameObject.Find("Game").GetComponent<Game>();
		// The winner's score is the damage dealt to the loser: player 1 scores J2Damage, otherwise
		// J1Damage, including when WinnerPlayer is 0.
		value = 0;
		if (_game.WinnerPlayer == 1) {
			value = _game.J2Damage;
		} else {
			value = _game.J1Damage;
		}

		if(HS1 <= value){
			_isNewResult = true;
		}
		if(HS2 <= value){
			_isNewResult = true;
		}
		// Reaching only the third score is enough to open name entry, and a value equal to a
		// stored score also opens it.
		if(HS3 <= value){
			_isNewResult = true;
		}

		if (_isNewResult) {
			_score.text = string.Empty + value;		//	Actualizamos el valor que se nos ha pasado al Text de Record
		}

		//Mostramos el boton en todos los casos
		btnEnd.SetActive(true);
		btnRetry.SetActive(true);
	}

	void Update(){		
		//	Si tenemos un Nuevo Record, estamos Activos con el UIFields y hay una Tecla Pulsada estamos en modo Escucha para capturar el Nombre 
		if(_isNewResult){
			PaintUI();

			if(Input.anyKeyDown)
			{
				foreach( char c in Input.inputString)
				{
					//Compara si hemos pulsado Intro
					if(c == '\n' || c == '\r')
					{				
						print("User entered his name: " + _name.text);
						//	Guardamos los Resultados Obtenidos
						SaveResults(_name.text, value);
					}
					//Compara si hemos pulsado una letra o un espacio
					else if (char.IsLetter(c) || char.IsWhiteSpace(c))
					{
						letra = Input.inputString;
						// Keeps characters 1 through 5 of the current name and appends the new
						// input, so the name needs at least 6 characters or Substring throws.
						_name.text = _name.text.Substring(1, 5) + letra;
					}
				}
			}
		}        
	}

	//	Funcion para Guardar los Resultados Obtenidos
	private void SaveResults(string name, int value){
		// Only a strictly higher value is stored, so a tie that opened name entry saves nothing;
		// the pushed-down entries move one place and the old third is dropped.
		if(value > HS1){
			setData (name, value, HSN1, HS1, HSN2, HS2);
		}
		else if(value > HS2){
			setData (HSN1, HS1, name, value, HSN2, HS2);
		}
		else if(value > HS3){
			setData (HSN1, HS1, HSN2, HS2, name, value);
		}

		_isNewResult = false;				//	Deshabilitamos la escritura (Modo Escucha)
		PaintUI();							//	Escondemos el Area de Texto
	}


	//Based on Options
	private void setData(string N1, int V1,string N2, int V2,string N3, int V3){
		//Save HighScores
		PlayerPrefs.SetString ("HSN1", N1);
		PlayerPrefs.SetInt ("HS1", V1);
		PlayerPrefs.SetString ("HSN2", N2);
		PlayerPrefs.SetInt ("HS2", V2);
		PlayerPrefs.SetString ("HSN3", N3);
		PlayerPrefs.SetInt ("HS3", V3);
		PlayerPrefs.Save ();

		//Refresh HighScores
		getData ();
	}

	private void getData(){
		if (!PlayerPrefs.HasKey ("HSN1")) {
			// Seeds the default table the first time, keyed on HSN1 alone.
			setData ("Player1", 5000, "Player2", 3000, "Player3", 1000);
		}


		HSN1 = PlayerPrefs.GetString ("HSN1");
		HS1 = PlayerPrefs.GetInt ("HS1");
		HSN2 = PlayerPrefs.GetString ("HSN2");
		HS2 = PlayerPrefs.GetInt ("HS2");
		HSN3 = PlayerPrefs.GetString ("HSN3");
		HS3 = PlayerPrefs.GetInt ("HS3");
	}
}

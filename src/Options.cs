/*
 * Loads the MUSIC and CANDY settings from PlayerPrefs into the options toggle and dropdown. When
 * either control calls changeMusic or changeCandy, it saves both values, passes MUSIC to the music
 * object and swaps the background.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour {
    private int MUSIC;
    private int CANDY;

    private Toggle tMUSIC;  //Music Toggle
    private Dropdown tCANDY;    //Candy DropDown

	public Sprite _candyBack;
	public Sprite _normalBack;

    public GameObject musica;

	// Use this for initialization
	void Start () {

        //Get Toggle
        tMUSIC = GameObject.Find("musicToggle").GetComponent<Toggle>();
        tCANDY = GameObject.Find("Mode").GetComponent<Dropdown>();

        //set Data
        getData();
    }

    //Based on Options
    void setData(){

        //Save Data
        PlayerPrefs.SetInt("MUSIC", MUSIC);
        PlayerPrefs.SetInt("CANDY", CANDY);
        PlayerPrefs.Save();

        musica.GetComponent<musicControl>().mutar(MUSIC);

        //Refresh Background
        checkSprite();

        Debug.Log("Save:" + MUSIC+ CANDY);
    }

    void getData(){
        // Missing keys read back as 0 anyway, so a first run shows music off and mode 0.
        if (!PlayerPrefs.HasKey("MUSIC")) {
            MUSIC = 0;
            CANDY = 0;
        }

        MUSIC = PlayerPrefs.GetInt("MUSIC");
        CANDY = PlayerPrefs.GetInt("CANDY");


        //Set Data at Screen
        tMUSIC.isOn = (MUSIC == 1 ? true : false);
        // The dropdown index is stored directly as the mode number that Game reads in Start: 0
        // normal, 1 reduced health, 2 candy.
        tCANDY.value = CANDY;

        Debug.Log("Data:" + MUSIC + CANDY);
    }

	void checkSprite(){
		// As in Game, only mode 2 uses the candy background.
		if (CANDY == 2) {
			GameObject.Find ("scenario").GetComponent<SpriteRenderer> ().sprite = _candyBack;
		} else {
			GameObject.Find ("scenario").GetComponent<SpriteRenderer> ().sprite = _normalBack;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

    //Actualiza Musica
    public void changeMusic(){
        //Get Toggle
        MUSIC = (tMUSIC.isOn ? 1 : 0);
        setData();
    }

    public void changeCandy(){
        CANDY = tCANDY.value;
        setData();
    }
}

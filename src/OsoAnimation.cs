/*
 * Drives the bear's visuals the same way the rabbit script does. It uses player 2's damage against
 * player 2's health, and finds the shield nested deeper, under the body at child 2 then child 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OsoAnimation : MonoBehaviour {

    private Animator cuerpoAnim;
    private Game _game;
    private AudioSC _audio;

    void Start () {
        // The body Animator is child 1; setStatus also expects child 0 to hold the head Animator
        // and child 2 the death object.
        cuerpoAnim = transform.GetChild(1).GetComponent<Animator>();

        //Get Game Script
        if(GameObject.Find("Game") != null){
            _game =  GameObject.Find("Game").GetComponent<Game>();
        }
    }
	
	/// <summary>
	/// Skipped when no object named Game exists. The percentage uses integer math: 3000 damage on
	/// 5000 health sets puntos to 60.
	/// </summary>
	void Update () {
        //Make Animations Based on results
        if(_game != null){   
            //Points
            cuerpoAnim.SetInteger("puntos",(_game.J2Damage*100/_game.J2));//Body
        }
    }


    public void setStatus(int s){
        // Statuses 1 and 2 show the shield; 0, 1 and 2 differ otherwise only in whether the head
        // Animator runs. Values outside 0 to 4 change nothing.
        switch(s){
            case 0: //Normal
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = true;
                //Shield
                transform.GetChild(1).GetChild(2).GetChild(0).gameObject.SetActive(false);
            break;

            case 1: //Normal w Shield
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = false;
                //Shield
                transform.GetChild(1).GetChild(2).GetChild(0).gameObject.SetActive(true);
            break;

            case 2: //Head w Shield
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = true;
                //Shield
                transform.GetChild(1).GetChild(2).GetChild(0).gameObject.SetActive(true);
            break;

            case 3: //Death
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = false;
                //Shield
                transform.GetChild(1).GetChild(2).GetChild(0).gameObject.SetActive(false);
                // Death hides the body with its shield and shows child 2; no status here
                // re-enables the body.
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(true);
            break;

            case 4: //Static
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = false;
                //Shield
                transform.GetChild(1).GetChild(2).GetChild(0).gameObject.SetActive(false);
            break;
        }
    }


}

/*
 * Drives the rabbit's visuals. Each frame it feeds player 1's damage, as a percentage of player
 * 1's health, to the body Animator. setStatus lets Game switch the head animation, the shield and
 * the death object on or off. It expects child 0 to hold the head Animator, child 1 the body with
 * the shield as its first child, and child 2 the death object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConejoAnimation : MonoBehaviour {

    private Animator cuerpoAnim;
    private Game _game;

    void Start() {

        // Cached once in Start, so the body must already be child 1 at that point.
        cuerpoAnim = transform.GetChild(1).GetComponent<Animator>();

        //Get Game Script
        if (GameObject.Find("Game") != null) {
            _game = GameObject.Find("Game").GetComponent<Game>();
        }



    }

    /// <summary>
    /// Does nothing when no object named Game exists. The percentage uses integer math: 7500 damage
    /// on 15000 health gives 7500*100/15000 = 50.
    /// </summary>
    void Update() {
        //Make Animations Based on results
        if (_game != null) {   
            //Body
            //Points
            cuerpoAnim.SetInteger("puntos",(_game.J1Damage*100/_game.J1));

        }
    }

    //1 - head
    //2 - shield
    //3 - death
    public void setStatus(int status) {
        // Only statuses 0 to 4 do anything; 1 and 2 show the shield, and 0 and 2 keep the head
        // animating.
        switch(status) {
            case 0: //Normal
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = true;
                //Shield
                transform.GetChild(1).GetChild(0).gameObject.SetActive(false); 
            break;
            case 1: //Normal w Shield
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = false;
                //Shield
                transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            break;
            
            case 2: //Head w Shield
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = true;
                //Shield
                transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            break;

            case 3: //Death
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = false;
                //Shield
                transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                // Death hides the whole body (child 1) and shows child 2 in its place; no status
                // here turns the body back on.
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(true);

            break;

            case 4: //Static
                //Head
                transform.GetChild(0).GetComponent<Animator>().enabled = false;
                //Shield
                transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            break;
        }
    }
}

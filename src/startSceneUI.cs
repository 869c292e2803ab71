using UnityEngine;
using UnityEngine.UI;

public class startSceneUI : MonoBehaviour {

	private Text texto;

	// Use this for initialization
	void Start () {
		texto = transform.GetChild (0).GetComponent<Text> ();

		// Any CANDY value other than 0, 1 or 2 leaves the label unchanged.
		switch (PlayerPrefs.GetInt ("CANDY")) {
		case 0:
			texto.text = "You are playing Normal Mode";
			break;

		case 1:
			texto.text ="You are playing Quiet Mode";
			break;

			case 2:
			texto.text = "You are playing Candy Mode";
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {

	public string SceneToLoad = string.Empty;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//	Funcion Publica que se activa si se hace click (o touch) sobre el objecto que contenga este Script
	private void OnMouseDown(){
		ManageScenes();
	}

	private void ManageScenes(){
		Debug.Log("Scene Load: " + SceneToLoad);
        // "Escape" and "End" quit the application; any other value is loaded as a scene name.
        if (SceneToLoad == "Escape" || SceneToLoad == "End") {
            Application.Quit();
        }
        else {
            SceneManager.LoadScene(SceneToLoad);
        }
	}
}

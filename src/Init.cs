using UnityEngine;

/// <summary>
/// Puts both characters in their normal pose when the scene starts.
/// </summary>
public class Init : MonoBehaviour {

	void Start () {
        GameObject.Find("Conejo").GetComponent<ConejoAnimation>().setStatus(0);
        GameObject.Find("Oso").GetComponent<OsoAnimation>().setStatus(0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

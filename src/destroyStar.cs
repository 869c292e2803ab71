using UnityEngine;

public class destroyStar : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes the spawned object one second after it appears so spawned prefabs don't pile up.
		Destroy (this.gameObject, 1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

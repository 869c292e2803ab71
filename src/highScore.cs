/*
 * Spawns a randomly chosen estrella or Lovely prefab every 0.35 seconds for as long as the object
 * lives, always outside a central band on both axes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class highScore : MonoBehaviour {

	public GameObject estrella;
	public GameObject Lovely;
	private float time = 0.35f;

	void Start () {
		StartCoroutine (lanzarEstrellas ());
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator lanzarEstrellas(){
		int ran = Random.Range (0, 2);
		GameObject go;

		if (ran == 0) {
			go = estrella;
		} else {
			go = Lovely;
		}

		float posX;
		float posY; 

		// Redraws until x falls outside -1.84 to 1.68; together with the y loop, this keeps stars
		// in the four corners.
		do{
			posX = Random.Range(-5.68f,4.99f); 
		}while (posX>-1.84f && posX<1.68f);

		do{
			posY = Random.Range(3.70f,-4.08f); 
		}while (posY>-0.84f && posY<2.39f);

		Instantiate(go,new Vector2(posX,posY),Quaternion.identity);

		yield return new WaitForSeconds(time);

		StartCoroutine (lanzarEstrellas ());
	}
}

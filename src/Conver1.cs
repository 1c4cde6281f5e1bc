/*
 * Schedules its GameObject's destruction 4.5 seconds out, and requests it again every frame.
 */
using UnityEngine;

public class Conver1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		Destroy (gameObject, 4.5f);
		
	}
}

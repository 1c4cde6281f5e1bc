/*
 * Deactivates its own GameObject when desactivar runs; the other methods are empty.
 */
using UnityEngine;

public class Boom : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void desactivar () {
		gameObject.SetActive (false);
	}
}

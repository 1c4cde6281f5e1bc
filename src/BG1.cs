/*
 * Only holds a public activeBackground flag; its Start and Update are empty.
 */
using UnityEngine;

public class BG1 : MonoBehaviour {

	public bool activeBackground;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

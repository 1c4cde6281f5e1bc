/*
 * Shows its sprite only while activeBackground is set, and on each such frame tells the
 * FaceController on the object named Face to show its broken face.
 */
using UnityEngine;

public class Background2Controller : MonoBehaviour {

	SpriteRenderer render;
	public bool activeBackground;
	FaceController faceC;

	// Use this for initialization
	void Start () {
		render = GetComponent<SpriteRenderer> ();
		faceC = GameObject.Find ("Face").GetComponent<FaceController> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (activeBackground) {
			render.enabled = true;
			faceC.activeBrokenFace = true;
		} else {
			render.enabled = false;
		}
	}
}

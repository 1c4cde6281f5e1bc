/*
 * Drives a bullet at a constant vertical speed with a timed self-destruct. When it hits an object
 * tagged Obanel, it turns the Background object off and switches on the Background2 cracked-face
 * backdrop.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {

	public bool startShoot;
	Rigidbody2D rb;
	public float speed;
	public float seconds;
	public GameObject bg;
	public GameObject pointerLight;
	public Background2Controller bgBrokenFace;

	public bool rocket;

	public bool oscuro;

	// Use this for initialization
	void Start () {

		rb = GetComponent<Rigidbody2D> ();
		Destroy (gameObject, seconds);
		bg = GameObject.Find ("Background");
		bgBrokenFace = GameObject.Find ("Background2").GetComponent<Background2Controller>();
		// The static LevelsController.oscuro flag can only force oscuro on, and oscuro decides
		// whether the pointer light shows.
		if (LevelsController.oscuro) {
			oscuro = true;
		}

		if (oscuro) {
			pointerLight.SetActive (true);
		} else {
			pointerLight.SetActive (false);
		}

	}
	
	// Update is called once per frame
	void Update () {

		rb.velocity = new Vector2 (0f, speed);  
	}
	void OnCollisionEnter2D(Collision2D col){

		if (col.gameObject.name != "Player") {
			// Rockets survive contacts, while plain bullets are destroyed by any contact except
			// Player.
			if (!rocket) {
				Destroy (gameObject);
			}
			if (col.gameObject.tag == "Obanel") {
				if (GameObject.Find ("Background")) {
					bg.SetActive (false);
				}
				bgBrokenFace.activeBackground = true;			

			}		
		} else {
			
		}
	} 
}

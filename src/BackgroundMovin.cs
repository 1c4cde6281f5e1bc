/*
 * Bobs a Rigidbody2D between limitDown and limitUp at speedY. While its x stays strictly inside
 * ±6, it moves sideways at half the x velocity of the PlayerController found on the object named
 * Player.
 */
using UnityEngine;

public class BackgroundMovin : MonoBehaviour {

	Rigidbody2D rb;
	public bool up;
	public bool down;
	public float limitUp;
	public float limitDown;
	public float speed;
	public float speedY;

	PlayerController player;

	// Use this for initialization
	void Start () {

		rb = GetComponent<Rigidbody2D> ();
		player = GameObject.Find ("Player").GetComponent<PlayerController> ();
		
	}
	
	void FixedUpdate () {
		if (up) {
			if (transform.position.y < limitUp) {
				rb.velocity = new Vector2 (rb.velocity.x, speedY);
			}
		}
		if (transform.position.y > limitUp) {
			up = false;
			down = true;
		} 

		if (transform.position.y < limitDown) {
			down = false;
			up = true;

		}
		if (down) {
			if (transform.position.y > limitDown) {
				rb.velocity = new Vector2 (rb.velocity.x, -speedY);
			}
		}

		if (transform.position.x < 6f) {
			if (transform.position.x > -6f) {
				rb.velocity = new Vector2 (player.rb.velocity.x*0.5f, rb.velocity.y);
			}
		}
		// At exactly ±6 neither branch fires, so x velocity is kept. Beyond that the object snaps
		// back to the origin.
		if (transform.position.x > 6f || transform.position.x < -6f) {
			transform.position = new Vector3 (0f, 0f, 0f);
		}
	}
}

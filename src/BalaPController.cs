/*
 * Moves a projectile sideways at a constant speed, reapplied every frame, and destroys it after
 * seconds.
 */
using UnityEngine;

public class BalaPController : MonoBehaviour {

	Rigidbody2D rb;
	public float speed;
	public float seconds;

	// Use this for initialization
	void Start () {

		rb = GetComponent<Rigidbody2D> ();
		Destroy (gameObject, seconds);
		
	}
	
	// Update is called once per frame
	void Update () {

		rb.velocity = new Vector2 (speed,0f);
		
	}
}

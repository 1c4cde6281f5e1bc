/*
 * Runs the intro camera. While LevelsController.animationplayer is set, it hides the level texts,
 * plays its audio once and jumps the main camera to (2, -3). It then zooms toward size 2 and
 * follows the player's horizontal speed. Otherwise it pulls the camera back toward size 5, y 0 and
 * x 0. Once MovingAcelerometro reports active movement, no new zoom-in starts and following stops.
 * When this object sits exactly at y 0, ShakeCamera is shown and CameraEffects takes over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CameraController : MonoBehaviour {

	LevelsController level;
	MovingAcelerometro move;
	Rigidbody2D rb;
	bool posXPlayer;
	bool sleep;
	bool pararAcercar;
	bool pararMovimientoCamera;
	bool restablecerY;
	bool play;
	float cameraSize;
	GameObject shakeCamera;

	AudioSource audio;
	
	// Use this for initialization
	void Start () {

		level = GameObject.Find ("Player").GetComponent<LevelsController> ();
		move = GameObject.Find ("Player").GetComponent<MovingAcelerometro> ();

		rb = GetComponent<Rigidbody2D> ();
		audio = GetComponent<AudioSource> ();
		shakeCamera = GameObject.Find ("ShakeCamera");
		shakeCamera.SetActive (false);
		
	}

	void FixedUpdate () {

		if (level.animationplayer) {

			level.desactivarTextos ();

			if(!play) {
				audio.Play ();
				play = true;
			}
			// One zoom-in starts with the jump; it ends when size reaches 2 or the intro ends.
			if (!posXPlayer) {
				StartCoroutine (acercar ());
				Camera.main.transform.position = new Vector3 (2, -3f, -10);
				posXPlayer = true;
			}


			if (!pararMovimientoCamera) {
				rb.velocity = new Vector2 (level.rb.velocity.x,rb.velocity.y);
			}
		}
		else {
			// Each coroutine runs to its first yield inside StartCoroutine, and StopAllCoroutines
			// below then ends them. Each physics step therefore applies one 0.1 change to zoom,
			// height and x.
			try {
                StartCoroutine (alejar ());
				StartCoroutine (subir ());
				StartCoroutine (derecha ());

			    if (Camera.main.orthographicSize >= 5) {
				
			    }
                StopCoroutine (acercar ());
			    StopCoroutine (alejar ());

                StopAllCoroutines ();
			}
			catch (System.Exception e) {
				print ("mainCamera desactivada. " + e);
			}
		}

		if (move.activeMovement) { 
			pararAcercar = true;
			pararMovimientoCamera = true;
			if (transform.position.y == 0) {
				shakeCamera.SetActive (true);
				CameraEffects.desactivarCoroutinas ();
			}
		}
		
	}

	IEnumerator derechaInicial () {
		while (Camera.main.transform.position.x < 2f) {
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x + 0.1f, Camera.main.transform.position.y,-10);
			yield return new WaitForSeconds(0.2f);
		}
	}
	IEnumerator acercar () {
		if (!pararAcercar) {
			while (Camera.main.orthographicSize > 2 && level.animationplayer) {
				Camera.main.orthographicSize -= 0.1f; 
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
	IEnumerator alejar () {
		while (Camera.main.orthographicSize < 5) {
			Camera.main.orthographicSize += 0.1f; 
			yield return new WaitForSeconds(0.2f);
		}
	}
	IEnumerator derecha () {
		while (Camera.main.transform.position.x < 0f) {
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x + 0.1f, Camera.main.transform.position.y,-10);
			yield return new WaitForSeconds(0.2f);
		}
	}
	IEnumerator subir () {
		if (!restablecerY) {
			while (Camera.main.transform.position.y < 0f) {
				Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y + 0.1f,-10);
				yield return new WaitForSeconds(0.2f);
			}
		}
		if (Camera.main.transform.position.y > 0f) {
				restablecerY = true;
				Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x, 0f,-10);
			}
	}

}

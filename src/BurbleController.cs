/*
 * Owns a bubble made of BurbleChatFalls pieces plus a shared box collider. A normal bullet hitting
 * the box takes one life from every piece. A big bullet zeroes all lives and marks every piece
 * destroyed. One of four message flags picks which TextController is activated. While animacion is
 * set, the bubble is parked at x 100. A coroutine clears animacion after a delay tied to the flag,
 * which returns the bubble to its start position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurbleController : MonoBehaviour {

	public BurbleChatFalls[] burbles;
	public BoxCollider2D box;
	float normalX;
	float normalY;
	public bool primerMsj;
	public bool segundoMsj;
	public bool tercerMsj;
	public bool cuartoMsj;
    public bool animacion;
    public bool audioRep;
	public TextController[] textos;
	public AudioSource[] audio;

	void Start () {
		
		burbles = GetComponentsInChildren<BurbleChatFalls> ();
		box = GetComponent <BoxCollider2D>();
		normalX = transform.position.x;
		normalY = transform.position.y;
        StartCoroutine(animacionStart());
	}
	
	void Update () {
		if (primerMsj) {
			if (animacion) {
			    transform.position = new Vector3 (100, 0, 0f);
			}
			if (!animacion) {
				transform.position = new Vector3 (normalX, normalY, 0f);
				textos [0].activarTexto = true;
			}
		}
		if (segundoMsj) {
			if (animacion) {
				transform.position = new Vector3 (100, 0, 0f);
			}
			if (!animacion) {
				transform.position = new Vector3 (normalX, normalY, 0f);
				textos [1].activarTexto = true;
			}

		}
		if (tercerMsj) {
			if (animacion) {
				transform.position = new Vector3 (100, 0, 0f);
			}
			if (!animacion) {
				transform.position = new Vector3 (normalX, normalY, 0f);
				textos [2].activarTexto = true;
			}

		}
		if (cuartoMsj) {
			if (animacion) {
				transform.position = new Vector3 (100, 0, 0f);
			}
			if (!animacion) {
				transform.position = new Vector3 (normalX, normalY, 0f);
				textos [3].activarTexto = true;
			}

		}
	}

	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag == "NormalBullet") {
			audio [1].Play();
			// Pieces are marked destroyed once lives reach zero, which lets BurbleChatFalls drop
			// them.
			foreach (BurbleChatFalls item in burbles) {
				item.lifeBurbles -= 1;
				if (item.lifeBurbles <= 0) {
					item.destroyBurble = true;
				}
			}
		}
		if (col.gameObject.tag == "BigBullet") {
			foreach (BurbleChatFalls item in burbles) {
                item.destroyBurble = true;
				item.lifeBurbles = 0;
			}
		}
	}
    IEnumerator animacionStart () {
	// Waits add up: the first message appears after 4.5 s, the second after 6.5 s, the third after
	// 15 s and the fourth after 17 s. While audioRep holds, sound 0 plays for the second message
	// at 4.5 s and again at 15 s, then audioRep clears.
	while (animacion) {
                yield return new WaitForSeconds (4.5f);
                if (primerMsj) {
					animacion = false;
				}
                if (segundoMsj && audioRep) {
					audio [0].PlayDelayed(1f);
					audio [0].Play ();
				}
                yield return new WaitForSeconds (2f);
                if (segundoMsj) {
					animacion = false;
				}
                yield return new WaitForSeconds (8.5f);
                if (tercerMsj) {
					animacion = false;
				}
                if (segundoMsj && audioRep) {
					audio [0].PlayDelayed(1f);
					audio [0].Play ();
					audioRep = false;
				}
                yield return new WaitForSeconds (2f);
                if (cuartoMsj) {
					System.Threading.Thread.Sleep(15);
					animacion = false;
				}
            }
        StopCoroutine (animacionStart ());
        StopAllCoroutines ();
    }
        
}

/*
 * Controls one piece of a chat bubble that hides a queue of enemy waves. BurbleController on the
 * parent takes lives off on each hit. A destroyed piece at zero lives turns dynamic, spins and
 * falls. A looping coroutine restores the piece once startResetPosition is set and, for the
 * current bubble, advances NumeroOleada, adds two lives and shortens the next enemy's attack time.
 * Update keeps only the enemy at NumeroOleada in battle and counts each fall below y -2 once into
 * LevelsController.contarTrozos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurbleChatFalls : MonoBehaviour {

	Rigidbody2D rb;
	public SpriteRenderer render;
	public bool destroyBurble;
	public float speedRotate;

	public bool breakThisShit;
	public bool startResetPosition;
	public bool activarOleadas;
	public bool burbujaActual;

	public float distanceBreak;
	public float normalPositionX;
	public float normalPositionY;
	public float secondsForReset;
	public int lifeBurbles;
	public int lifeBurblesTotal;
	public int lifeBurblesInicio;
	public int NumeroOleada;

	public bool burbujaCaida;
	public bool ultimaBurbuja;
	public bool reinicio;

	LevelsController levelController;
	BurbleController burbleFather;
	public EnemyController[] enemys;

	public GameObject explosion;

	public shake shakeEffect;

	public float secondsToAttackMinus;
	public float secondsToAttackReal;

	// Use this for initialization
	void Start () {
		// Every piece gets six lives on top of its inspector value. The result is stored below as
		// the base total that resetOleadas restores.
		lifeBurbles += 6;
		rb = GetComponent<Rigidbody2D> ();
		render = GetComponent<SpriteRenderer> ();
		levelController = GameObject.Find ("Player").GetComponent<LevelsController> ();
		burbleFather = GetComponentInParent<BurbleController> ();
		secondsToAttackReal = 0;
		destroyBurble = false;
		lifeBurblesInicio = lifeBurbles;
		lifeBurblesTotal = lifeBurbles;
		normalPositionX = transform.position.x;
		normalPositionY = transform.position.y;
		enemys = GetComponentsInChildren<EnemyController> ();
		// This runs after enemys is filled, so every enemy under this piece starts with
		// secondsToAttack lowered by 2.
		disminuirTodosLosTiemposAtaque ();
		if (!destroyBurble) {
			rb.bodyType = RigidbodyType2D.Kinematic;
		}
		// In mode 1 the wave-advance cut starts at 2 seconds; otherwise the inspector value is
		// used.
		if (PlayerPrefs.GetInt ("Modo") == 1) {
            secondsToAttackMinus = 2F;
   		}

		StartCoroutine (resetPositionBurbles ());
	}
	
	// Update is called once per frame
	void Update () {
		// Rotation continues only while lives are exactly zero. Once set dynamic, the body stays
		// dynamic until reset or the y -5 freeze.
		if (destroyBurble && lifeBurbles == 0) {
			rb.bodyType = RigidbodyType2D.Dynamic;
			transform.Rotate(new Vector3(0f, 0f, speedRotate));

		}
		// Full lives mean the piece is whole again, so the fall flag clears and the parent's box
		// collider takes hits again.
		if (lifeBurbles == lifeBurblesTotal) {
			burbujaCaida = false;
            burbleFather.box.enabled = true;
		}
		// Integer division: with 8 total lives this fires at 4, moving a breakable piece to x =
		// distanceBreak.
		if (lifeBurbles == lifeBurblesTotal/2) {
			if (breakThisShit) {
				transform.position = new Vector3 (distanceBreak, transform.position.y, 0f);
			}
		}
		if (transform.position.y <= -5) {
			rb.bodyType = RigidbodyType2D.Static;
		}
		if (activarOleadas) {
			oleadas ();
		} else {
			// With waves off, the current enemy is held out of battle every frame.
			enemys[NumeroOleada].battle = false;
		}
		// With no lives left, the current enemy stops and the parent's box is disabled, so further
		// bullets no longer count.
		if (lifeBurbles <= 0) {
            enemys[NumeroOleada].battle = false;
            burbleFather.box.enabled = false;
        } else {
            
        }
		// This is an exact float test; the reset coroutine writes the start point back exactly,
		// which satisfies it, while a piece that fell straight down keeps its request.
		if (transform.position.x == normalPositionX && transform.position.y == normalPositionY) {
			startResetPosition = false;
		}
        if (burbujaActual) {
           // burbujaCaida limits the count to one per fall and clears again when lives return to
           // full.
           if (transform.position.y <= -2f && !burbujaCaida) {
                burbujaCaida = true;
                levelController.contarTrozos++;
            } 
        }
		
	}

    void disminuirTodosLosTiemposAtaque () {
		foreach (EnemyController item in enemys) {
			item.secondsToAttack -= 2;
		}
	}

	void OnCollisionEnter2D(Collision2D col) {
		// Any contact marks the current enemy hurt, and OnCollisionStay2D clears the flag while
		// the contact lasts.
		enemys[NumeroOleada].hurt = true;

		if (col.gameObject.tag == "NormalBullet" || col.gameObject.tag == "BigBullet") {
			// The single explosion object is reused: it moves to this piece's x at the bullet's
			// height and is activated.
			explosion.transform.position = new Vector3 (transform.position.x, col.transform.position.y, 0f);
			explosion.SetActive(true);
		}
		// Normal hits shake for 0.1 s and big hits for 0.5 s. The phone vibrates only when the
		// VibracionCelular preference is 1.
		if (col.gameObject.tag == "NormalBullet" && lifeBurbles >= 0) {
			shakeEffect.shakeDuration = 0.1f;
			if (PlayerPrefs.GetInt ("VibracionCelular") == 1) {
				Handheld.Vibrate ();
			}
		}
		if (col.gameObject.tag == "BigBullet" && lifeBurbles >= 0) {
			shakeEffect.shakeDuration = 0.5f;
			if (PlayerPrefs.GetInt ("VibracionCelular") == 1) {
				Handheld.Vibrate ();
			}
		}
			
	}
	void OnTriggerEnter2D (Collider2D col) {
		
		// Enemy bullets are absorbed with an explosion only once this piece has no lives left.
		if (col.CompareTag("BulletEnemy") && lifeBurbles <= 0) {
			explosion.transform.position = new Vector3 (transform.position.x, col.transform.position.y, 0f);
			explosion.SetActive(true);
			Destroy (col.gameObject, 0f); 
		}
	}
	void OnCollisionStay2D(Collision2D col) {
		enemys[NumeroOleada].hurt = false;
	}
	/// <summary>
	/// Hides, stops and disables the previous enemy, then enables, shows and starts the enemy at
	/// NumeroOleada. Wave 0 has no previous enemy.
	/// </summary>
	void oleadas () {
		
		if (NumeroOleada > 0) {
			enemys [NumeroOleada-1].render.enabled = false;
			enemys [NumeroOleada-1].battle = false;
			enemys [NumeroOleada-1].enabled = false;
		} 
		enemys [NumeroOleada].enabled = true;
		enemys [NumeroOleada].activeRender = true;
		enemys [NumeroOleada].battle = true;

	}
	/// <summary>
	/// Stops and hides every enemy, restores the base life total, gives the current enemy back
	/// secondsToAttackReal seconds and restarts from wave 0.
	/// </summary>
	public void resetOleadas () {
		foreach (EnemyController item in enemys) {
			item.render.enabled = false;
			item.battle = false;
			item.enabled = false;
		}
		lifeBurblesTotal = lifeBurblesInicio;
		enemys [NumeroOleada].secondsToAttack += secondsToAttackReal;
		NumeroOleada = 0;
		oleadas ();
	}
	/// <summary>
	/// Each advance makes the piece two hits tougher, both now and for later resets.
	/// </summary>
	public void aumentarVidas () {
		lifeBurblesTotal += 2;
		lifeBurbles += 2;
	}

	/// <summary>
	/// The cut grows by 0.5 after each use, so starting at 2 the enemies lose 2, 2.5, 3 seconds and
	/// so on.
	/// </summary>
	public void disminuirTiempoAtaque () {
        enemys [NumeroOleada].secondsToAttack -= (secondsToAttackMinus);
        secondsToAttackMinus += 0.5f;
	}
	IEnumerator resetPositionBurbles () {
	// Polls once every secondsForReset seconds for the object's whole life. A reset makes the
	// piece static, whole, upright and returns it to its start point.
	while (true) {
	    if (startResetPosition) {
				rb.bodyType = RigidbodyType2D.Static;
			    destroyBurble = false;
			    lifeBurbles = lifeBurblesTotal;
		        transform.rotation = Quaternion.identity;
			    transform.position = new Vector3(normalPositionX, normalPositionY, 0f);

			    // Only the current bubble advances. -1 becomes 0, wave 0 stays at 0 and hides its
			    // enemy when reinicio is set, and waves 0 to 9 otherwise step up by one.
			    if (burbujaActual) {
			        switch (NumeroOleada) {
			        case -1:
			            NumeroOleada = 0;
			            break;
			        case 0:

			            if (reinicio) {
							enemys [NumeroOleada].enabled = false;
							enemys [NumeroOleada].render.enabled = false;
							enemys [NumeroOleada].battle = false;
						    NumeroOleada = 0;
			            } else {
						NumeroOleada = 1;
			            }
			            break;
			        case 1:
			            // Leaving wave 1 completes mission 0 once. Points are loaded before the
			            // +100, so the saved total builds on the stored value.
			            if (SaveData.misiones [0] == 0) {
			                print ("Pasaste la primera misión");
			                SaveData.misiones [0] = 1;
			                SaveData.cargarCantPuntos ();
			                SaveData.cantPuntos += 100;
			                SaveData.guardarMisiones ();
			                SaveData.guardarCantPuntos ();

			            }

			            NumeroOleada = 2;
			            break;
			        case 2:
			            NumeroOleada = 3;
			            break;
			        case 3:
			            NumeroOleada = 4;
			            break;
			        case 4:
			            NumeroOleada = 5;
			            break;
			        case 5:
			            NumeroOleada = 6;
			            break;
			        case 6:
			            NumeroOleada = 7;
			            break;
			        case 7:
			            NumeroOleada = 8;
			            break;
			        case 8:
			            NumeroOleada = 9;
			            break;
			        case 9:
			            NumeroOleada = 10;
			            break;
			        }
			        // Runs on every reset of the current bubble, even when the wave index is
			        // unchanged (reinicio, or 10 and above), each time adding two lives and a cut.
			        aumentarVidas ();
			        disminuirTiempoAtaque ();

			    }


			}
		yield return new WaitForSeconds (secondsForReset);
		}
	}
}

/*
 * Player ship control. FixedUpdate turns the two fire flags into bullets, and those flags come
 * from keys a and s or from the UI shoot methods. It also bounces the ship vertically between
 * limitDown and limitUp and starts a shield when both flags are held. Rocket and shield counts
 * come from SaveData in Awake and are written back to PlayerPrefs as they are spent. An enemy
 * bullet that hits while the player is neither hurt nor shielded hides one heart and lowers
 * posCorazones. A hit while shielded only destroys the bullet and shows a small explosion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	//Componentes
	public Rigidbody2D rb;
	public float speed;
	public float speedY;
	public bool shootingRight;
	public bool shootingLeft;

	public GameObject bullet;
	public GameObject bigBullet;
	public GameObject explosion;
	public GameObject[] bullet2;
	public Transform firePos;
	public Transform firePos2;
	public Transform firePos3;

	public GunController[] gun;
	private AudioSource popSound;

	//Control de disparo
	public float timeForShots = 0.3333f;
	/// <summary>
	/// This is the earliest Time.time at which the next shot may fire. Both sides share it, so with
	/// both flags held only the right side fires; with timeForShots at 0.3333 that is about three
	/// shots per second in total.
	/// </summary>
	private float timestamp;
	/// <summary>
	/// Index into bullet2 that cycles 0, 1, 2 and resets once it passes 2, so bullet2 is read at
	/// three indices.
	/// </summary>
	public int posBullet;

	//Movimiento Vertical
	public bool up;
	public bool down;
	public bool activeMovement;

	public bool hurt;

	public GameObject[] Corazones;
	/// <summary>
	/// Index of the next heart to hide. Start sets it to 4, so Corazones is read from index 4
	/// downward.
	/// </summary>
	public int posCorazones;
	public bool dead;

	public bool mostrarTextcohete;

	//Cohetes
	public int cantCohetes;
	public bool usarCohete;

	//Escudo
	public int tiempoEscudo;
	public int cantEscudos;
	public bool escudoActivo;
	public GameObject escudo;
	public GameObject escudoImg;

	//Limites
	public float limitUp;
	public float limitDown;

	public float lasTime; //last touch time

	/// <summary>
	/// Counts are reloaded from PlayerPrefs here so they reflect what SaveData last stored before
	/// Start runs.
	/// </summary>
	void Awake()
	{
		SaveData.cargarDatosRenovables();
		cantCohetes = SaveData.cantMisiles;
		cantEscudos = SaveData.cantEscudos;

		print("Escudos " + cantEscudos);
	}

	// Start is called before the first frame update
	void Start()
	{
		// This overrides any inspector value, so every shield lasts 5 seconds.
		tiempoEscudo = 5;
		hurt = false;
		posCorazones = 4;
		rb = GetComponent<Rigidbody2D>();
		firePos = transform.Find("firePosition");
		firePos2 = transform.Find("firePosition2");
		firePos3 = transform.Find("firePosition3");
		popSound = GetComponent<AudioSource>();
		posBullet = 0;

		gun = GetComponentsInChildren<GunController>();

		// hurt was set false just above, so this first run of hurtController finishes at once.
		StartCoroutine(hurtController());
	}





	void FixedUpdate()
	{
		if (Input.GetKeyDown("a"))
		{
			shootingRight=true;
		}
		if (Input.GetKeyUp("a"))
		{
			shootingRight=false;
		}

		if (Input.GetKeyDown("s"))
		{
			shootingLeft=true;
		}
		if (Input.GetKeyUp("s"))
		{
			shootingLeft=false;
		}

		if (activeMovement && shootingLeft && shootingRight)
		{
			// A shield starts only when 1 to 3 shields remain and none is active. A count of 0, or
			// above 3, never starts one.
			if (cantEscudos <= 3 && cantEscudos >= 1 && !escudoActivo)
			{
				StartCoroutine(activarEscudo());
			}
		}

		if (dead)
		{
			// While dead is set, the ship is moved to (100, 0, 0) on every physics step.
			transform.position = new Vector3(100, 0, 0);
		}

		if (Time.time >= timestamp && shootingRight)
		{
			Instantiate(bullet, firePos.position, Quaternion.identity);
			timestamp = Time.time + timeForShots;
		}

		if (Time.time >= timestamp && shootingLeft)
		{
			// Left shots rotate through bullet2[0], [1] and [2] in turn.
			Instantiate(bullet2[posBullet], firePos2.position, Quaternion.identity);
			timestamp = Time.time + timeForShots;
			posBullet++;
		}

		if (posBullet > 2)
		{
			posBullet = 0;
		}



		//Movimiento vertical


        if (activeMovement)
        {
			if (up)
			{
				if (transform.position.y < limitUp)
				{
					rb.velocity = new Vector2(rb.velocity.x, speedY);
				}
			}

			// When the ship crosses limitUp the flags switch to down, and when it crosses
			// limitDown they switch to up, so it keeps bouncing. Velocity is only written while
			// the ship is inside the limits.
			if (transform.position.y > limitUp) { up = false; down = true; }


			if (transform.position.y < limitDown) { down = false; up = true; }

			if (down)
			{
				if (transform.position.y > limitDown)
				{
					rb.velocity = new Vector2(rb.velocity.x, -speedY);
				}
			}



			// Turns on the renderers of the first two GunController children on every step while
			// movement is active.
			gun[0].render.enabled = true;
			gun[1].render.enabled = true;
		}

	}

	/// <summary>
	/// Spends one shield and saves the new count right away, then hides the shield after
	/// tiempoEscudo seconds. escudoActivo is set before the yield, so later FixedUpdate calls do
	/// not start a second shield.
	/// </summary>
	IEnumerator activarEscudo()
	{
        escudo.SetActive(true);
		escudoActivo = true;
		escudoImg.SetActive(true);
		cantEscudos--;

		SaveData.cantEscudos = cantEscudos;
		SaveData.guardarCantEscudos();
		print("Quedan " + SaveData.cantEscudos);

		yield return new WaitForSeconds(tiempoEscudo);
		escudo.SetActive(false);
		escudoImg.SetActive(false);
		escudoActivo = false;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
        if (col.CompareTag("BulletEnemy"))
        {
            if (!hurt && !escudoActivo)
            {
				Destroy(col.gameObject, 0f);

				hurt = true;
				StartCoroutine(hurtController());
				// Hides the heart at the current index before decrementing. From 4, five hits hide
				// hearts 4 through 0.
				Corazones[posCorazones].SetActive(false);
				posCorazones--;
				explosion.transform.localScale = new Vector3(1, 1, 1);

				explosion.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
				explosion.SetActive(true);
			}
		}
        
        // The first block skips shielded hits, so only one of the two blocks handles any given
        // bullet.
        if (escudoActivo && col.CompareTag("BulletEnemy"))
		{
			Destroy(col.gameObject);
			explosion.SetActive(true);
			explosion.transform.localScale = new Vector3(0.3f, 0.3f, 1);
			explosion.transform.position = new Vector3(col.transform.position.x, col.transform.position.y, 0);
		}
	}

	/// <summary>
	/// After a hit, hurt stays true for 0.2 seconds so overlapping bullets cost only one heart.
	/// OnTriggerExit2D can clear it sooner.
	/// </summary>
	IEnumerator hurtController()
	{
		if (hurt)
		{
			yield return new WaitForSeconds(0.2f);
			hurt = false;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		hurt = false;
	}

	public void moveLeft()
	{
		rb.velocity = new Vector2(-speed, 0);
	}

	public void moveRight()
	{
		rb.velocity = new Vector2(speed, 0);
	}
	/// <summary>
	/// Firing only starts while movement is active; the pop sound loops until the matching stop
	/// method turns looping off.
	/// </summary>
	public void shootRight()
	{
		if (activeMovement)
		{
			shootingRight = true;
			popSound.Play();
			popSound.loop = true;
		}

	}
	public void stopShootRight()
	{
		popSound.loop = false;
		shootingRight = false;
	}
	public void shootLeft()
	{
		if (activeMovement)
		{
			shootingLeft = true;
			popSound.Play();
			popSound.loop = true;
		}
	}
	public void shootLeftStop()
	{
		popSound.loop = false;
		shootingLeft = false;
	}
	/// <summary>
	/// Fires a rocket only when one remains. The new count is written to the Misiles key directly,
	/// and SaveData.cantMisiles catches up on its next load.
	/// </summary>
	public void shootCenter()
	{
		if (activeMovement)
		{
			if (cantCohetes > 0)
			{
				Instantiate(bigBullet, firePos3.position, Quaternion.identity);
				usarCohete = true;
				cantCohetes--;
				PlayerPrefs.SetInt("Misiles", cantCohetes);
			}

		}
	}
	public void cancellingMovement()
	{
		rb.velocity = Vector2.zero;
	}
	/// <summary>
	/// Shows every heart again. The caller resets posCorazones itself; unityAds.reiniciarPartida
	/// sets it to 4.
	/// </summary>
	public void reiniciarCorazones()
	{
		foreach (GameObject Corazon in Corazones)
		{
			Corazon.SetActive(true);
		}
	}

}

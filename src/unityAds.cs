/*
 * Shows Unity Ads rewarded videos in one of two modes set in the inspector. In menu mode, a
 * finished video adds points through SaveData and flashes an alert that fades out. In game mode, a
 * finished video revives the player; once three videos have finished, ShowAd calls
 * LevelsController.NoResetGame instead. Start draws a random amount from a fixed table into the
 * key PuntajesAleatorios. When a notification action has set MasPuntosNotificacion to 1, a
 * finished menu video pays that amount instead of puntosGanados. Skipped videos pay nothing, and
 * failures show an error alert.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class unityAds : MonoBehaviour
{
	public int puntosGanados;
	/// <summary>
	/// Holds the inspector reward, so puntosGanados can be put back after a payout based on a
	/// notification.
	/// </summary>
	private int puntosOriginales;
	public GameObject alertaMensaje;
	public Image imagenAlerta;
	public Text textAlerta;
	public Text textPuntos;
	/// <summary>
	/// Counts finished in-game videos for this instance. It is compared with 3 in ShowAd.
	/// </summary>
	public int addsVistos;

	public Text textRecompensa;

	int[] puntajesAleatorios;
	int aux;
	public bool menu;
	public bool game;
	public PlayerController player;
	public GameObject menuPausa;

    // Start is called before the first frame update
    void Start()
    {
		puntosOriginales = puntosGanados;
		puntajesAleatorios = new int[] { 170, 185, 190, 225, 200, 240, 280, 265, 290, 325, 350, 330, 250, 220, 320, 325, 335, 355, 198, 215, 210, 245, 275, 295, 340, 370, 365, 360, 270 };
		if (menu)
		{
			textRecompensa.text = "OBTENER " + puntosGanados + " PUNTOS";
		}
		// Random.Range with int arguments excludes the upper bound, so any of the table's entries
		// can be picked.
		PlayerPrefs.SetInt("PuntajesAleatorios", puntajesAleatorios[Random.Range(0, puntajesAleatorios.Length)]);
		aux = PlayerPrefs.GetInt("PuntajesAleatorios");
    }

    // Update is called once per frame
    void Update()
    {
		
    }

    public void ShowAd()
	{
		// In menu mode, the ad is only shown when Advertisement.IsReady reports one is ready.
		if(Advertisement.IsReady() && !game)
		{
			string zoneId = "rewardedVideo";
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleAdResult;
			Advertisement.Show(zoneId, options);
		}

		if (game)
		{
			if(addsVistos < 3)
			{
				string zoneId = "rewardedVideo";
				ShowOptions options = new ShowOptions();
				options.resultCallback = HandleAdResult;
				Advertisement.Show(zoneId, options);
			}
			else
			{
				// Looks up the object named Player and ends the run through its LevelsController.
				GameObject.Find("Player").GetComponent<LevelsController>().NoResetGame();
			}
		}

    }

	public void HandleAdResult(ShowResult result)
	{
        switch (result)
        {
            case ShowResult.Finished:
				if (menu)
				{
					// Example: a notification set the flag to 1 and the stored amount is 225. The
					// player gets 225 points, then puntosGanados is restored and the flag cleared,
					// so the next ordinary video pays the inspector amount.
					if(PlayerPrefs.GetInt("MasPuntosNotificacion") == 1)
					{
						puntosGanados = PlayerPrefs.GetInt("PuntajesAleatorios");
					}
					print("Recompensa de " + puntosGanados + "puntos");

					recompensa();
					puntosGanados = puntosOriginales;
					PlayerPrefs.SetInt("MasPuntosNotificacion", 0);
				}

				if (game)
				{
					addsVistos++;
					reiniciarPartida();
				}
                break;

            case ShowResult.Skipped:
                print("No viste el Ad completo");

                break;

            case ShowResult.Failed:
                print("Fallo en lanzar el Ad");
                // The alert keeps its previous tint here, because only recompensa sets the green
                // color.
                textAlerta.text = "ERROR AL EJECUTAR";
                alertaMensaje.SetActive(true);
                StartCoroutine(fadeIn());
                break;

        }

    }

	/// <summary>
	/// Puts the player at a fixed spawn point and zeroes the LevelsController count. It shows all
	/// hearts and sets posCorazones to 4, matching PlayerController.Start. Clearing dead stops
	/// FixedUpdate from parking the ship, and the pause menu is hidden.
	/// </summary>
	public void reiniciarPartida()
	{
		player.transform.position = new Vector3(-0.201998f, -3.549985f, 0f);
		player.GetComponent<LevelsController>().count = 0;
		player.reiniciarCorazones();
		player.posCorazones = 4;
		player.dead = false;
		menuPausa.SetActive(false);
    }

	public void recompensa()
	{
		textAlerta.text = "GANASTE " + puntosGanados + " PUNTOS";
		// Points are reloaded before adding, so a value another script saved since the last load
		// is kept rather than overwritten.
		SaveData.cargarCantPuntos();
        SaveData.cantPuntos += puntosGanados;
        SaveData.guardarCantPuntos();
        textPuntos.text = "Puntos: " + PlayerPrefs.GetInt("Puntos");
        imagenAlerta.color = new Color(0.03f, 0.4f, 0.3f);
        alertaMensaje.SetActive(true);
        StartCoroutine(fadeIn());
    }

    // Listen for OnAction:
    public void OnAction(string identifier)
    {
        Debug.Log("Got action " + identifier);
		// The flag marks the next finished menu video for the random payout. A new amount is drawn
		// right after ShowAd, and HandleAdResult reads the key only when the video finishes.
		PlayerPrefs.SetInt("MasPuntosNotificacion", 1);

		ShowAd();
		PlayerPrefs.SetInt("PuntajesAleatorios", puntajesAleatorios[Random.Range(0, puntajesAleatorios.Length)]);
		aux = PlayerPrefs.GetInt("PuntajesAleatorios");
    }

    IEnumerator fadeIn()
	{
        // This loop starts at 1 and runs while i is at most 1, so it sets full opacity for a
        // single frame. The alert then holds for one second and fades to 0 over about one second
        // of scaled time before it is hidden.
        for (float i = 1f; i <= 1f; i += Time.deltaTime)
        {
			imagenAlerta.color = new Color(imagenAlerta.color.r, imagenAlerta.color.g, imagenAlerta.color.b, i);
			textAlerta.color = new Color(textAlerta.color.r, textAlerta.color.g, textAlerta.color.b, i);
			yield return null;
        }

		yield return new WaitForSeconds(1f);

        for (float i = 1f; i >= 0f; i -= Time.deltaTime)
        {
			imagenAlerta.color = new Color(imagenAlerta.color.r, imagenAlerta.color.g, imagenAlerta.color.b, i);
			textAlerta.color = new Color(textAlerta.color.r, textAlerta.color.g, textAlerta.color.b, i);
			yield return null;
        }

        alertaMensaje.SetActive(false);
	}
}

/*
 * Pause overlay for the game. activePause freezes game time, blurs the camera, shows this object,
 * builds and shows a full-width bottom banner and calls Show on the shared rewarded-video
 * instance; desactivePause undoes the blur and time freeze and destroys the banner. Salir destroys
 * the banner and loads scene index 0. reiniciar and DesactivarReinicio set restart flags on the
 * TrozosBurble pieces gathered once in Start, so pieces created later are not included. bannerView
 * only exists after loadAd has run, so the resume and exit paths depend on activePause having been
 * called first.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class PausaMenu : MonoBehaviour
{
	GameObject[] burbles;
	BurbleChatFalls burblesScript;
	public GameObject instrucciones;
	public WhatsPlay whatsplay;

	//Google ad mob
	private BannerView bannerView;
	private RewardBasedVideoAd rewardAd;

    // Start is called before the first frame update
    void Start()
    {
		burbles = GameObject.FindGameObjectsWithTag("TrozosBurble");

		//Admob
		rewardAd = RewardBasedVideoAd.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void loadAd()
	{	
		string bannerID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		// Width comes from Screen.width and height from the standard banner size, so the banner
		// spans the screen at normal banner height.
		AdSize bannerSize = new AdSize(Screen.width, AdSize.Banner.Height);
		bannerView = new BannerView(bannerID, bannerSize, AdPosition.Bottom);	

		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		bannerView.Show();

		rewardAd.Show();
	}

	public void activePause()
	{
		CameraEffects.activarCameraBlur();
		// A timeScale of 0 halts physics and every WaitForSeconds coroutine until desactivePause
		// sets it back to 1.
		Time.timeScale = 0;
        gameObject.SetActive(true);

		// Ad errors are only printed, so the pause screen stays up even when ads fail to load.
		try
		{
			loadAd();
		}
		catch(Exception e)
		{
			print("Error cargando adMob: " + e);
		}

		
	}

	public void desactivePause()
	{
		CameraEffects.desactivarCameraBlur();
		Time.timeScale = 1;

		try
		{
			// The overlay is hidden before the banner is touched, so it still closes if bannerView
			// is null and Destroy throws.
			gameObject.SetActive(false);
			bannerView.Destroy();
		}
		catch(Exception e)
		{
			print("No se pudo desactivar Pausa: " + e);
		}
    }

	public void Salir()
	{
		try
		{
			// Here Destroy runs first, so if it throws the SetActive call is skipped; the scene
			// load below sits outside the try and runs either way.
			bannerView.Destroy();
			gameObject.SetActive(false);
		}
		catch(Exception e)
		{
			print("No se pudo desactivar Pausa: " + e);
		}

		SceneManager.LoadScene(0);
    }

	public void reiniciar()
	{
		// Sets every gathered piece back to wave 0 and raises both restart flags;
		// DesactivarReinicio lowers the same flags and then resumes play.
		foreach (GameObject Burble in burbles)
		{
			burblesScript = Burble.GetComponent<BurbleChatFalls>();
			burblesScript.NumeroOleada = 0;
			burblesScript.reinicio = true;
			burblesScript.startResetPosition = true;
		}
	}

	public void DesactivarReinicio()
	{
		foreach (GameObject Burble in burbles)
		{
			burblesScript = Burble.GetComponent<BurbleChatFalls>();
			burblesScript.startResetPosition = false;
			burblesScript.reinicio = false;
		}

		desactivePause();
	}

	public void activarInstrucciones()
	{
		print("Mostrando instrucciones");
		instrucciones.SetActive(true);
	}

	public void desactivarInstrucciones()
	{
		instrucciones.SetActive(false);
	}
}

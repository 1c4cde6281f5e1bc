/*
 * Drives the main menu. On start it prices the shop items from saved counts, fills the labels,
 * requests a bottom banner and begins loading the Game scene in the background with activation
 * held back. Buttons open and close the missions, shop and settings panels over one shared blur
 * image, and flip settings stored in PlayerPrefs. Other buttons buy missiles, shields or night
 * mode with points kept in SaveData, writing each change back through SaveData. A failed purchase
 * or locked mode shows an alert that fadeIn hides, and starting a mode stores it, shows the manual
 * and, two seconds later, lets the preloaded scene activate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class WhatsPlay : MonoBehaviour
{

    /// <summary>
    /// Shared rewarded-video instance; showAd plays it only if it has already loaded.
    /// </summary>
    private RewardBasedVideoAd rewardAd;

    /// <summary>
    /// Background load of the Game scene started in Start; instrucciones releases it, so it must
    /// exist before a mode button is pressed.
    /// </summary>
    private AsyncOperation loadingScene;
    public GameObject manual;
    /// <summary>
    /// Bottom banner created by loadAd and destroyed in instrucciones before the scene switch.
    /// </summary>
    private BannerView bannerView;

    public GameObject misiones;
    public GameObject tienda;
    public GameObject ajustes;
    public GameObject quitarAjustes;
    public GameObject quitarTienda;
    public GameObject quitarMisiones;


    public Text txtMisil;
    public Text txtModoNocturno;
    public Text txtEscudo;
    public int precioMisil;
    public int precioModoNocturno;
    public int precioEscudo;

    public Text textPoints;
    public Text textCantMisil;
    public Text textAlerta;
    public Text textEscudos;
    public Text txtPrecioMisil;
    public Text txtPrecioEscudo;

    public GameObject blurImagen;
    public GameObject alertaMensaje;
    public Image imagenAlerta;

    private bool ajusteVibrar;

    // Use this for initialization
    void Start()
    {
        // Restores normal time, because the WaitForSeconds calls and deltaTime-driven fades use
        // scaled time and would stall at a time scale of zero.
        Time.timeScale = 1;

        // Must run before the price lines below, since they read the saved missile and shield
        // counts.
        SaveData.cargarDatosRenovables();

        //precios dinamicos
        precioMisil = precioMisil + (SaveData.cantMisiles * 500);
        // Each owned shield adds 250, so a base of 1000 with 2 shields gives 1500; the missile
        // line above works the same way at 500 each.
        precioEscudo = precioEscudo + (SaveData.cantEscudos * 250);



        txtMisil.text = "PRECIO: " + precioMisil;
        textCantMisil.text = SaveData.cantMisiles.ToString();
        textEscudos.text = SaveData.cantEscudos.ToString();
        textPoints.text = "Puntos: " + SaveData.cantPuntos.ToString();

        //Textos con el precio
        txtModoNocturno.text = "PRECIO: " + precioModoNocturno;
        txtEscudo.text = "PRECIO: " + precioEscudo;

        //Ads
        this.rewardAd = RewardBasedVideoAd.Instance;
        rewardAd.OnAdLoaded += HandleOnAdLoaded;
        rewardAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardAd.OnAdOpening += HandleOnAdOpening;
        rewardAd.OnAdStarted += HandleOnAdStarted;
        rewardAd.OnAdClosed += HandleOnAdClosed;
        rewardAd.OnAdRewarded += HandleOnAdRewarded;
        rewardAd.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        loadAd();
        showAd();
        loadingScene = SceneManager.LoadSceneAsync("Game");
        // Keeps the loaded scene from replacing the menu until instrucciones sets this back to
        // true.
        loadingScene.allowSceneActivation = false;
    }

    //Metodos Ajustes

    public void vibracionPantalla()
    {
        // GetInt returns 0 for a missing key, so the first press turns screen shake on; shake
        // reads this value every frame.
        if (PlayerPrefs.GetInt("VibracionPantalla") == 1)
        {
            PlayerPrefs.SetInt("VibracionPantalla", 0);
        }
        else
        {
            PlayerPrefs.SetInt("VibracionPantalla", 1);
        }
    }

    public void vibracionCelular()
    {
        if (PlayerPrefs.GetInt("VibracionCelular") == 1)
        {
            PlayerPrefs.SetInt("VibracionCelular", 0);
        }
        else
        {
            PlayerPrefs.SetInt("VibracionCelular", 1);
        }
    }

    public void musicaJuego()
    {
        if (PlayerPrefs.GetInt("MusicaJuego") == 1)
        {
            PlayerPrefs.SetInt("MusicaJuego", 0);
        }
        else
        {
            PlayerPrefs.SetInt("MusicaJuego", 1);
        }
    }

    //Metodos Misiones
    public void activarMisiones()
    {
        misiones.SetActive(true);
        quitarMisiones.SetActive(true);
        // The blur is shared by all three panels, so any close method hides it even if another
        // panel is still open.
        blurImagen.SetActive(true);

    }
    public void desactivarMisiones()
    {
        misiones.SetActive(false);
        quitarMisiones.SetActive(false);
        blurImagen.SetActive(false);
    }

    //Metodos Tienda

    public void activarTienda()
    {
        tienda.SetActive(true);
        quitarTienda.SetActive(true);
        blurImagen.SetActive(true);
    }

    public void desactivarTienda()
    {
        tienda.SetActive(false);
        quitarTienda.SetActive(false);
        blurImagen.SetActive(false);
    }

    //Metodos Ajustes


    public void activarAjustes()
    {
        ajustes.SetActive(true);
        quitarAjustes.SetActive(true);
        blurImagen.SetActive(true);
    }

    public void desactivarAjustes()
    {
        ajustes.SetActive(false);
        quitarAjustes.SetActive(false);
        blurImagen.SetActive(false);
    }




    //Metodos Comprar

    public void ComprarCohetes()
    {
        if (SaveData.cantPuntos >= precioMisil)
        {
            print("COMPRANDO");
            SaveData.cantMisiles++;
            SaveData.cantPuntos = SaveData.cantPuntos - precioMisil;

            //Actualizar en el GUI
            SaveData.guardarCantMisiles();
            SaveData.guardarCantPuntos();
            textCantMisil.text = PlayerPrefs.GetInt("Misiles").ToString();
            textPoints.text = "Puntos: " + SaveData.cantPuntos;

            //Precios dinámicos
            precioMisil = precioMisil + 500;
            txtPrecioMisil.text = "PRECIO: " + precioMisil.ToString();
        }
        else
        {
            alertaMensaje.SetActive(true);
            imagenAlerta.color = new Color(255, 0, 0);
            textAlerta.text = "NO TIENES PUNTOS SUFICIENTES";
            StartCoroutine(fadeIn());
        }

    }


    public void ComprarModoNocturno()
    {
        // A stored 2 marks night mode as owned; points are charged only when this is false, so the
        // mode is never paid for twice.
        bool yaComprado = PlayerPrefs.GetInt("ModoNocturno") == 2;
        if (SaveData.cantPuntos >= precioModoNocturno && !yaComprado)
        {
            // modoDificil checks this static flag, so setting it here unlocks hard mode without a
            // reload.
            SaveData.modoNocturno = 2;
            SaveData.cantPuntos = SaveData.cantPuntos - precioModoNocturno;
            PlayerPrefs.SetInt("ModoNocturno", 2);
            SaveData.guardarCantPuntos();

            //Si compra da la recompesa de la misión llamando a la clase estática
            LevelsController.mision9();
            textPoints.text = "Puntos: " + SaveData.cantPuntos;
            SaveData.cargarCantMisiles();
            SaveData.cargarMisionesData();


        }
        else if (!yaComprado)
        {
            alertaMensaje.SetActive(true);
            imagenAlerta.color = new Color(255, 0, 0);
            textAlerta.text = "NO TIENES PUNTOS SUFICIENTES";
            StartCoroutine(fadeIn());

        }
        // Checked after the branches, so an owned mode shows only this message and neither charges
        // nor shows the points alert.
        if (yaComprado)
        {
            alertaMensaje.SetActive(true);
            imagenAlerta.color = new Color(255, 0, 0);
            textAlerta.text = "ESTA COMPRA YA SE HA REALIZADO";
            StartCoroutine(fadeIn());
        }
    }


    public void ComprarEscudo()
    {
        // Buys only while fewer than three shields are stored; at the cap the else branch also
        // runs, and the check below then replaces its alert text.
        if (SaveData.cantPuntos >= precioEscudo && PlayerPrefs.GetInt("Escudos") < 3)
        {
            SaveData.cantEscudos++;
            SaveData.cantPuntos = SaveData.cantPuntos - precioEscudo;
            PlayerPrefs.SetInt("Escudos", SaveData.cantEscudos);

            SaveData.guardarCantPuntos();
            SaveData.guardarCantEscudos();
            textPoints.text = "Puntos: " + SaveData.cantPuntos;
            textEscudos.text = SaveData.cantEscudos.ToString();

            //Precios Dinámicos
            precioEscudo = precioEscudo + 250;
            txtPrecioEscudo.text = "PRECIO: " + precioEscudo.ToString();
        }
        else
        {
            alertaMensaje.SetActive(true);
            imagenAlerta.color = new Color(255, 0, 0);
            textAlerta.text = "NO TIENES PUNTOS SUFICIENTES";
            StartCoroutine(fadeIn());
        }
        // Runs after either branch, so the cap message also appears right after the third shield
        // is bought.
        if (PlayerPrefs.GetInt("Escudos") == 3)
        {
            alertaMensaje.SetActive(true);
            imagenAlerta.color = new Color(255, 0, 0);
            textAlerta.text = "SOLO PUEDES TENER 3 ESCUDOS";
            StartCoroutine(fadeIn());
        }
    }


    /// <summary>
    /// Sets the alert image and text to full opacity, holds them for one second, then lowers alpha
    /// from 1 to 0 by frame time, which takes about one second, before hiding the alert panel.
    /// </summary>
    IEnumerator fadeIn()
    {

        for (float f = 1f; f <= 1; f += Time.deltaTime)
        {
            imagenAlerta.color = new Color(imagenAlerta.color.r, imagenAlerta.color.g, imagenAlerta.color.b, f);
            textAlerta.color = new Color(textAlerta.color.r, textAlerta.color.g, textAlerta.color.b, f);
            yield return null;
        }

        yield return new WaitForSeconds(1);

        for (float f = 1f; f >= 0; f -= Time.deltaTime)
        {
            imagenAlerta.color = new Color(imagenAlerta.color.r, imagenAlerta.color.g, imagenAlerta.color.b, f);
            textAlerta.color = new Color(textAlerta.color.r, textAlerta.color.g, textAlerta.color.b, f);
            yield return null;
        }
        alertaMensaje.SetActive(false);
    }


    //Instrucciones

    IEnumerator instrucciones(int modo)
    {
        // Relies on loadAd having run in Start; the banner is removed before the game scene
        // appears.
        bannerView.Destroy();
        misiones.SetActive(false);
        manual.SetActive(true);
        // 0 means normal and 1 means hard mode, as passed by empezarJuego and modoDificil.
        PlayerPrefs.SetInt("Modo", modo);
        yield return new WaitForSeconds(2);
        loadingScene.allowSceneActivation = true;
    }


    //GOOGLEADMOB
    public void showAd()
    {
        if (rewardAd.IsLoaded() == true)
        {
            rewardAd.Show();
            print("mostrando banner");

        }
        else
        {
            print("No se pudo cargar la Ad");
        }
    }


    public void loadAd()
    {
        string idBanner = "YOUR_BANNER_AD_UNIT_ID";
        // Spans the screen width at the standard banner height, anchored to the bottom.
        AdSize adSize = new AdSize(Screen.width, AdSize.Banner.Height);
        bannerView = new BannerView(idBanner, adSize , AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
    }


    public void HandleOnAdLoaded(object sender, EventArgs args)
    {

    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("No pudo cargar");

    }

    public void HandleOnAdOpening(object sender, EventArgs args)
    {

    }

    public void HandleOnAdStarted(object sender, EventArgs args)
    {

    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleOnAdRewarded(object sender, Reward args)
    {
        print(String.Format("Obteniste {0} {1}!", args.Amount, args.Type));
    }
    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {

    }


    //Botones Empezar Juego
    public void empezarJuego()
    {
        print("DALE");
        StartCoroutine(instrucciones(0));

    }
    public void modoDificil()
    {
        // Hard mode opens only after night mode has been bought; otherwise the alert sends the
        // player to the shop.
        if (SaveData.modoNocturno == 2)
        {
            StartCoroutine(instrucciones(1));
        }
        else
        {
            alertaMensaje.SetActive(true);
            imagenAlerta.color = new Color(255, 0, 0);
            textAlerta.text = "DEBES COMPRAR ESTE MODO EN LA TIENDA";
            StartCoroutine(fadeIn());

        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}

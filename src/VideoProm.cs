/*
 * Fetches the shared rewarded-video ad object on start, asks it to load an ad for one ad unit and
 * then at once tries to show it. Loading runs in the background, so the show call plays a video
 * only if one is already loaded; otherwise it just logs. The handler methods take the ad's
 * lifecycle events and, apart from logging a failed load or the reward's amount and type, do
 * nothing.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class VideoProm : MonoBehaviour
{

    /// <summary>
    /// Set in Start from the plugin's single shared instance; every other method assumes Start has
    /// already run.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideoAd;

    void Start()
    {
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        rewardBasedVideoAd.OnAdLoaded += HandleOnAdLoaded;
        rewardBasedVideoAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardBasedVideoAd.OnAdOpening += HandleOnAdOpening;
        rewardBasedVideoAd.OnAdStarted += HandleOnAdStarted;
        rewardBasedVideoAd.OnAdClosed += HandleOnAdClosed;
        rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        LoadRewardBasedAd(); //Se llama a la función que carga el video
        // Shows a video only if one is already loaded at this moment.
        ShowRewardBasedAd(); //Se llama a la función que muestra el video
    }

    void Update()
    {

    }


    public void LoadRewardBasedAd()
    {
        //ID del bloque de anuncios de donde se carga el Video
        //Se puede encontrar en la Consola de Google Ads / Admob
        string id = "YOUR_REWARDED_AD_UNIT_ID";

        rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), id);
    }

    public void ShowRewardBasedAd()
    {
        if (rewardBasedVideoAd.IsLoaded() == true) //Si el video está cargado lo muestra, sino aviza que no carga todavía
        {
            rewardBasedVideoAd.Show();
            print("Mostrando video");
        }
        else
        {
            print("Todavía no carga el videoAnuncio");
        }
    }


    //Todos estos manejan los EVENTOS que se disparan, por ejemplo con "print" no 
    //se ven pero recuerden que estos eventos si los usan pueden hacer que se disparen funciones o avisos :D

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {

    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("No pudo cargar"); //Esto es un aviso para prevenir que el ad no se cargó correctamente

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

    public void HandleOnAdRewarded(object sender, Reward args) //Este evento es el más importante, pues aquí puedes indicar lo que se te dará de recompensa
    {
        print(String.Format("Obteniste {0} {1}!", args.Amount, args.Type)); //Esta función da un mensaje de confirmación que se ha entregado la recompensa y la cantidad
    }
    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {

    }
}

/*
 * Contract for a platform interstitial: create it for an ad unit, load a request, use IsLoaded to
 * check it can be shown, show it and destroy it when done. Lifecycle events report loading,
 * failure, opening, closing and leaving the app.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    public interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

         bool IsLoaded();

         void ShowInterstitial();

         void DestroyInterstitial();
    }
}

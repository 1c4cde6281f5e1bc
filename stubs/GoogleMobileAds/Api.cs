/*
 * Stand-in for the ad plugin's missing GoogleMobileAds.Api classes, compiled with the game beside
 * src/GoogleMobileAds. No ad server is reachable here: a banner's load, show and removal are lines
 * in the log; a rewarded video loads in the background, ready one second of game time after it was
 * asked for, and, shown, plays as a line in the log and pays this stand-in's own reward.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public readonly int Height;

        /// <summary>Nothing is drawn, so only the height is kept.</summary>
        public AdSize(int width, int height) => Height = height;
    }

    public class BannerView
    {
        readonly string unit;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unit = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => UnityEngine.Debug.Log("[banner] " + unit + " loaded at " + position);
        public void Show() => UnityEngine.Debug.Log("[banner] " + unit + " shown");
        public void Destroy() => UnityEngine.Debug.Log("[banner] " + unit + " removed");
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    /// <summary>The one shared rewarded video.</summary>
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        /// <summary>What a finished video pays.</summary>
        public string rewardType = "puntos";
        public double rewardAmount = 10;
        bool loading, loaded;
        float readyAt;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (loading || loaded) return;
            loading = true;
            readyAt = UnityEngine.Time.time + 1;
        }

        /// <summary>A load is seen complete here, once its second has passed.</summary>
        public bool IsLoaded()
        {
            if (loading && UnityEngine.Time.time >= readyAt)
            {
                loading = false;
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            return loaded;
        }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            UnityEngine.Debug.Log("[rewarded video] played");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = rewardType, Amount = rewardAmount });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

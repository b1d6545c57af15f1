// Stand-in for the Google Mobile Ads plug-in (BannerView, InterstitialAd, AdRequest, AdSize and the
// event arguments). No ad network here: a load succeeds on a reachable network, a loaded banner shows until
// hidden, what is shown is printed, and a shown interstitial is closed on a later frame as a player closing
// it would. A destroyed banner or interstitial is done with, as the plug-in's Destroy means: it loads no
// more.
using System;
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    /// <summary>The platform side of both ad kinds: here, the console.</summary>
    internal class ConsoleAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        string unit;
        bool loaded, destroyed;
        internal bool shown;
        internal Action<AdFailedToLoadEventArgs> answer;
        internal Action closed;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { unit = adUnitId + " at " + position; }
        public void CreateInterstitialAd(string adUnitId) { unit = adUnitId; }
        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            loaded = Application.internetReachability != NetworkReachability.NotReachable;
            answer(loaded ? null : new AdFailedToLoadEventArgs());
        }
        public bool IsLoaded() { return loaded; }
        public void ShowBannerView()
        {
            shown = true;
            if (loaded) Console.WriteLine("[Ads] banner " + unit);
        }
        public void HideBannerView()
        {
            if (shown && loaded) Console.WriteLine("[Ads] banner hidden " + unit);
            shown = false;
        }
        public void DestroyBannerView() { shown = loaded = false; destroyed = true; }
        public void ShowInterstitial()
        {
            if (!loaded) return;
            Console.WriteLine("[Ads] interstitial " + unit);
            loaded = false;
            PluginCallbacks.Later(closed);
        }
        public void DestroyInterstitial() { loaded = false; destroyed = true; }
    }

    public class BannerView
    {
        readonly ConsoleAdClient client = new ConsoleAdClient();
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client.CreateBannerView(adUnitId, adSize, position);
            client.answer = failed =>
            {
                if (failed == null) { if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); }
                else if (AdFailedToLoad != null) AdFailedToLoad(this, failed);
            };
        }
        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
            if (client.IsLoaded()) client.ShowBannerView();
        }
        public void Show() { client.ShowBannerView(); }
        public void Hide() { client.HideBannerView(); }
        public void Destroy() { client.DestroyBannerView(); }
    }

    public class InterstitialAd
    {
        readonly ConsoleAdClient client = new ConsoleAdClient();
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdClosed;
        public InterstitialAd(string adUnitId)
        {
            client.CreateInterstitialAd(adUnitId);
            client.answer = failed => { if (failed != null && AdFailedToLoad != null) AdFailedToLoad(this, failed); };
            client.closed = () => { if (AdClosed != null) AdClosed(this, EventArgs.Empty); };
        }
        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        public bool IsLoaded() { return client.IsLoaded(); }
        public void Show() { client.ShowInterstitial(); }
        public void Destroy() { client.DestroyInterstitial(); }
    }
}

// Stand-in for the Google Mobile Ads plugin (an ad service): BannerView and InterstitialAd hand on to a client
// that implements the plugin's own client interfaces in src/GoogleMobileAds/Common and reports through IAdListener.
// A load always succeeds; show, hide and close raise their events. What the game asked for is logged; nothing is
// displayed and nothing leaves the machine.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        internal List<string> m_TestDevices = new List<string>();

        public class Builder
        {
            AdRequest m_Request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { m_Request.m_TestDevices.Add(deviceId); return this; }
            public AdRequest Build() { return m_Request; }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    // Raises the ad's events for its client.
    public abstract class AdEvents : IAdListener
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        void Raise(EventHandler<EventArgs> h) { if (h != null) h(this, EventArgs.Empty); }
        void IAdListener.FireAdLoaded() { Raise(AdLoaded); }
        void IAdListener.FireAdFailedToLoad(string message) { if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message }); }
        void IAdListener.FireAdOpened() { Raise(AdOpened); }
        void IAdListener.FireAdClosing() { Raise(AdClosing); }
        void IAdListener.FireAdClosed() { Raise(AdClosed); }
        void IAdListener.FireAdLeftApplication() { Raise(AdLeftApplication); }
    }

    public class BannerView : AdEvents
    {
        IGoogleMobileAdsBannerClient m_Client;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_Client = new AdClient(this);
            m_Client.CreateBannerView(adUnitId, adSize, position);
        }
        public void LoadAd(AdRequest request) { m_Client.LoadAd(request); }
        public void Show() { m_Client.ShowBannerView(); }
        public void Hide() { m_Client.HideBannerView(); }
        public void Destroy() { m_Client.DestroyBannerView(); }
    }

    public class InterstitialAd : AdEvents
    {
        IGoogleMobileAdsInterstitialClient m_Client;
        public InterstitialAd(string adUnitId)
        {
            m_Client = new AdClient(this);
            m_Client.CreateInterstitialAd(adUnitId);
        }
        public void LoadAd(AdRequest request) { m_Client.LoadAd(request); }
        public bool IsLoaded() { return m_Client.IsLoaded(); }
        public void Show() { m_Client.ShowInterstitial(); }
        public void Destroy() { m_Client.DestroyInterstitial(); }
    }
}

namespace GoogleMobileAds.Common
{
    // The machine's client: it keeps the ad's state and logs what the game asked for; an interstitial shown is at
    // once closed by the player.
    internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        // What the game asked for, in order: "banner load", "interstitial show", ...
        internal static List<string> Calls = new List<string>();
        IAdListener m_Listener;
        string m_Kind;
        bool m_Loaded, m_Shown;

        public AdClient(IAdListener listener) { m_Listener = listener; }

        void Call(string what) { Calls.Add(m_Kind + " " + what); }
        public void CreateBannerView(string adUnitId, Api.AdSize adSize, Api.AdPosition position) { m_Kind = "banner"; }
        public void CreateInterstitialAd(string adUnitId) { m_Kind = "interstitial"; }
        public void LoadAd(Api.AdRequest request) { Call("load"); m_Loaded = true; m_Listener.FireAdLoaded(); }
        public bool IsLoaded() { return m_Loaded; }
        public void ShowBannerView() { Call("show"); m_Shown = true; }
        public void HideBannerView() { Call("hide"); m_Shown = false; }
        public void DestroyBannerView() { m_Shown = m_Loaded = false; }
        public void ShowInterstitial()
        {
            if (!m_Loaded) return;
            Call("show");
            m_Loaded = false;
            m_Listener.FireAdOpened();
            m_Listener.FireAdClosing();
            m_Listener.FireAdClosed();
        }
        public void DestroyInterstitial() { m_Loaded = false; }
    }
}

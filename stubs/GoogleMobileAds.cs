// Stand-in for the Google Mobile Ads plug-in (an ad service, not its code): no network and no ads;
// a loaded interstitial is a placeholder that Show logs and uses up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        readonly string m_adUnitId;
        bool m_loaded;

        public InterstitialAd(string adUnitId)
        {
            m_adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            m_loaded = true;
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        public void Show()
        {
            if (m_loaded)
            {
                Debug.Log("Interstitial " + m_adUnitId + " shown");
                m_loaded = false;
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}

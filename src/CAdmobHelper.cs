/*
 * Wraps the Google Mobile Ads plugin in a lazily created singleton that survives scene loads. It
 * manages one banner, one interstitial and the rewarded video. Initialize must run first, because
 * each Show method returns early until it sets mbInitialized. The stored ShouldShowAds preference
 * is read into Common.AdsEnabled by StartUp and into mbShowAds by Initialize, and it gates banner
 * and interstitial creation and display. The rewarded video loads regardless of that preference.
 * RemoveAds either hides the banner or, when permanent, clears that preference and destroys the
 * banner and interstitial.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using System;

public class CAdmobHelper : MonoBehaviour
{
    private int miBannerPosition = 5;
    private static CAdmobHelper _Instance;
    private static string BannerAdsId = "YOUR_BANNER_AD_UNIT_ID";
    private static string IntestetialAdsId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private static string RewardedVideoAdsId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
    /// <summary>
    /// Calls to ShowInterstitialAds made while an ad is loaded are counted up to this value before
    /// one is shown.
    /// </summary>
    private static int IntestetialFrequency = 4;
    private int IntestetialCount;
    bool mbShowAds;
    bool mbInitialized;
    bool mbBannerShown;
    /// <summary>
    /// Set by ShowRewardedAd and invoked from HandleRewardBasedVideoRewarded with the reward
    /// amount.
    /// </summary>
    System.Action<int> mRewardCallback;
    GoogleMobileAds.Api.BannerView mBannerView;
    GoogleMobileAds.Api.InterstitialAd mInterstitial;
    GoogleMobileAds.Api.RewardBasedVideoAd mRewardedVideo;

    string mMessage = "All is well";

    public void StartUp()
    {
        // A missing preference defaults to 1, so ads stay enabled until RemoveAds(true) stores 0.
        Common.AdsEnabled = PlayerPrefs.GetInt(Common.ShouldShowAds, 1) == 1 ? true : false;
    }

    public static CAdmobHelper Instance
    {
        get
        {
            // The first access creates a GameObject carrying this component, and DontDestroyOnLoad
            // keeps it across scene changes.
            if (_Instance == null)
            {
                var go = new GameObject();
                go.name = "CAdmobHelper";
                _Instance = go.AddComponent<CAdmobHelper>();
                DontDestroyOnLoad(go);
            }

            return _Instance;
        }
    }

    public void Initialize()
    {
        // Repeated calls return here, so the rewarded handler is subscribed only once.
        if (mbInitialized == true)
            return;

        mbShowAds = PlayerPrefs.GetInt(Common.ShouldShowAds, 1) == 1 ? true : false;

        if (mbShowAds == true)
        {
            this.mBannerView = new BannerView(BannerAdsId, AdSize.Banner, AdPosition.Top);
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").Build();
            // The banner's events only update mMessage.
            mBannerView.OnAdLoaded += this.HandleOnAdLoaded;
            mBannerView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
            mBannerView.LoadAd(request);

            mInterstitial = new InterstitialAd(IntestetialAdsId);
            AdRequest interstitialRequest = new AdRequest.Builder().AddTestDevice("SIMULATOR").Build();
            mInterstitial.LoadAd(interstitialRequest);
        }

        // The rewarded video is set up even when mbShowAds is false, and ShowRewardedAd does not
        // check Common.AdsEnabled.
        mRewardedVideo = RewardBasedVideoAd.Instance;
        AdRequest VideoAdRequest = new AdRequest.Builder().AddTestDevice("SIMULATOR").Build();
        mRewardedVideo.LoadAd(VideoAdRequest, RewardedVideoAdsId);
        mRewardedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        mbInitialized = true;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (mRewardCallback != null)
        {
            // The cast truncates the reward amount, so 2.7 becomes 2.
            mRewardCallback((int)args.Amount);
        }
    }

    public void ShowBannerAds(eAdMobHelperBannerPosition tPos = eAdMobHelperBannerPosition.TOP_CENTER)
    {
        if (!Common.AdsEnabled)
            return;

        if (mbInitialized == false)
            return;

        // mbBannerShown blocks repeated Show calls until RemoveAds resets it.
        if (mbShowAds == true && mBannerView != null && mbBannerShown == false)
        {
            mbBannerShown = true;
            mBannerView.Show();
        }
    }

    public void ShowInterstitialAds()
    {
        if (!Common.AdsEnabled)
            return;

        if (mbInitialized == false)
            return;

        if (mbShowAds == true && mInterstitial != null)
        {
            // The counter starts at 0 and rises once per call while an ad is loaded. With
            // frequency 4, the fifth such call shows the ad and resets the counter.
            if (mInterstitial.IsLoaded() && IntestetialCount >= IntestetialFrequency)
            {
                mInterstitial.Show();
                IntestetialCount = 0;
            }
            else if (!mInterstitial.IsLoaded())
            {
                AdRequest InterstitialAdsRequest = new AdRequest.Builder().AddTestDevice("SIMULATOR").Build();
                mInterstitial.LoadAd(InterstitialAdsRequest);
            }
            else if (IntestetialCount < IntestetialFrequency)
            {
                IntestetialCount++;
            }
        }
    }

    public void ShowRewardedAd(System.Action<int> callback)
    {
        // The callback is stored before the initialization check, so a later reward goes to the
        // most recent callback.
        mRewardCallback = callback;

        if (mbInitialized == false)
            return;

        if (mRewardedVideo != null)
        {
            if (mRewardedVideo.IsLoaded())
            {
                mRewardedVideo.Show();
            }
            else if (!mRewardedVideo.IsLoaded())
            {
                AdRequest VideoAdRequest = new AdRequest.Builder().AddTestDevice("SIMULATOR").Build();
                mRewardedVideo.LoadAd(VideoAdRequest, RewardedVideoAdsId);
            }
        }
    }

    public void RemoveAds(bool pPermanently = false)
    {
        // The preference is saved even before initialization, so a later Initialize creates no
        // banner or interstitial.
        if (pPermanently)
        {
            mbShowAds = false;
            Common.AdsEnabled = false;
            PlayerPrefs.SetInt(Common.ShouldShowAds, 0);
            PlayerPrefs.Save();
        }

        if (mbInitialized == false)
            return;

        // This reset lets ShowBannerAds show the banner again after a non-permanent hide.
        mbBannerShown = false;

        if (pPermanently)
        {
            if (mBannerView != null)
            {
                mBannerView.Destroy();
                mBannerView = null;
            }

            if (mInterstitial != null)
            {
                mInterstitial.Destroy();
                mInterstitial = null;
            }
        }
        else if (mBannerView != null)
        {
            mBannerView.Hide();
        }
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        mMessage = "OnAdLoaded event received";
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        mMessage = "Interstitial Failed to load: " + args.Message;
    }
}

/// <summary>
/// TOP_CENTER is the only value.
/// </summary>
public enum eAdMobHelperBannerPosition
{
    TOP_CENTER,
}

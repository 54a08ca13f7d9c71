// Stand-in for the ad service (GoogleMobileAds.Api): ads load at once, a shown ad prints that it showed
// and stays loaded, and a shown rewarded video reports the reward that its ad unit is set to give.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Top,
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }

			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public double Amount { get; set; }
	}

	public class BannerView
	{
		string mId;
		bool mbLoaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { mId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			mbLoaded = true;
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (mbLoaded)
				Debug.Log("[Ads] banner shown: " + mId);
		}

		public void Hide() { Debug.Log("[Ads] banner hidden: " + mId); }

		public void Destroy()
		{
			mbLoaded = false;
			Debug.Log("[Ads] banner removed: " + mId);
		}
	}

	public class InterstitialAd
	{
		string mId;
		bool mbLoaded;

		public InterstitialAd(string adUnitId) { mId = adUnitId; }

		public void LoadAd(AdRequest request) { mbLoaded = true; }

		public bool IsLoaded() { return mbLoaded; }

		public void Show()
		{
			if (mbLoaded)
				Debug.Log("[Ads] interstitial shown: " + mId);
		}

		public void Destroy() { mbLoaded = false; }
	}

	public class RewardBasedVideoAd
	{
		/// <summary>
		/// The chips that the stand-in's rewarded ad unit gives for a video watched.
		/// </summary>
		public static double RewardAmount = 50;

		static RewardBasedVideoAd sInstance;
		string mId;

		public event EventHandler<Reward> OnAdRewarded;

		public static RewardBasedVideoAd Instance
		{
			get
			{
				if (sInstance == null)
					sInstance = new RewardBasedVideoAd();
				return sInstance;
			}
		}

		public void LoadAd(AdRequest request, string adUnitId) { mId = adUnitId; }

		public bool IsLoaded() { return mId != null; }

		public void Show()
		{
			if (mId == null)
				return;
			Debug.Log("[Ads] rewarded video shown: " + mId);
			if (OnAdRewarded != null)
				OnAdRewarded(this, new Reward { Amount = RewardAmount });
		}
	}
}

// Stand-ins for the ad networks' Unity plug-ins (Admob, Heyzap, Unity Ads, AppLovin, and the empty
// GoogleMobileAds.Api): no network and nothing paid for. Each call that shows or hides an ad prints
// one line; readiness follows init, load and fetch; a shown ad reports to its listeners at once.
using UnityEngine;

namespace admob
{
	public delegate void AdmobEventHandler (string eventName, string msg);

	public class Admob
	{
		static Admob instance;
		bool inited, interstitialLoaded, rewardedLoaded;

		public event AdmobEventHandler interstitialEventHandler;
		public event AdmobEventHandler rewardedVideoEventHandler;

		public static Admob Instance ()
		{
			return instance ?? (instance = new Admob ());
		}

		/// <summary>
		/// In this stub both IDs are ignored and only the flag that later loads check is set. The
		/// Admob plug-in initializes its ads with these IDs.
		/// </summary>
		public void initAdmob (string bannerID, string fullID)
		{
			inited = true;
		}

		public void loadInterstitial ()
		{
			interstitialLoaded = inited;
		}

		public bool isInterstitialReady ()
		{
			return interstitialLoaded;
		}

		// The viewer closes it at once.
		public void showInterstitial ()
		{
			if (interstitialLoaded) {
				interstitialLoaded = false;
				Engine.Print ("admob: interstitial shown");
				interstitialEventHandler?.Invoke (AdmobEvent.onAdClosed, "");
			}
		}

		public void loadRewardedVideo (string rewardedVideoID)
		{
			rewardedLoaded = inited && !string.IsNullOrEmpty (rewardedVideoID);
		}

		public bool isRewardedVideoReady ()
		{
			return rewardedLoaded;
		}

		public void showRewardedVideo ()
		{
			if (rewardedLoaded) {
				rewardedLoaded = false;
				Engine.Print ("admob: rewarded video shown");
				rewardedVideoEventHandler?.Invoke (AdmobEvent.onRewarded, "");
				rewardedVideoEventHandler?.Invoke (AdmobEvent.onAdClosed, "");
			}
		}

		public void showBannerRelative (AdSize size, int position, int marginY, string instanceName)
		{
			Engine.Print ("admob: banner " + instanceName + " " + size + " shown at " + position);
		}

		public void removeBanner (string instanceName)
		{
			Engine.Print ("admob: banner " + instanceName + " removed");
		}

		public void removeAllBanner ()
		{
			Engine.Print ("admob: all banners removed");
		}

		public void showNativeBannerRelative (AdSize size, int position, int marginY, string nativeID, string instanceName)
		{
			Engine.Print ("admob: native " + instanceName + " " + size + " shown at " + position);
		}

		public void removeNativeBanner (string instanceName)
		{
			Engine.Print ("admob: native " + instanceName + " removed");
		}
	}

	public class AdSize
	{
		readonly int width, height;

		public static readonly AdSize Banner = new AdSize (320, 50), MediumRectangle = new AdSize (300, 250), SmartBanner = new AdSize (-1, -2);

		public AdSize (int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public override string ToString ()
		{
			return width + "x" + height;
		}
	}

	public static class AdPosition
	{
		public const int TOP_RIGHT = 3, BOTTOM_CENTER = 5, BOTTOM_RIGHT = 6;
	}

	public static class AdmobEvent
	{
		public const string onAdLoaded = "onAdLoaded", onAdFailedToLoad = "onAdFailedToLoad", onAdOpened = "onAdOpened",
			onAdClosed = "onAdClosed", onRewarded = "onRewarded", onRewardedVideoStarted = "onRewardedVideoStarted";
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		internal static bool started;

		public static void Start (string publisherID, int options)
		{
			started = true;
		}

		public static void ShowMediationTestSuite ()
		{
			Engine.Print ("heyzap: test suite shown");
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener (string adState, string adTag);

		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener (AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch ()
		{
			available = HeyzapAds.started;
			listener?.Invoke (available ? "available" : "fetch_failed", "");
		}

		public static bool IsAvailable ()
		{
			return available;
		}

		public static void Show ()
		{
			if (!available) {
				listener?.Invoke ("failed", "");
				return;
			}
			available = false;
			Engine.Print ("heyzap: interstitial shown");
			listener?.Invoke ("show", "");
			listener?.Invoke ("hide", "");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// What the viewer does with a video shown with options: Finished, unless a test sets another.
		public static ShowResult viewerResult = ShowResult.Finished;

		public static bool isInitialized { get; private set; }

		public static void Initialize (string gameId)
		{
			isInitialized = true;
		}

		/// <summary>
		/// In this stub the result is true as soon as Initialize has been called, with no ad
		/// fetched. In Unity Ads, initialization completes later, and readiness also needs an ad
		/// loaded for the placement.
		/// </summary>
		public static bool IsReady ()
		{
			return isInitialized;
		}

		public static void Show ()
		{
			if (isInitialized)
				Engine.Print ("unity ads: video shown");
		}

		public static void Show (string placementId, ShowOptions options)
		{
			if (isInitialized) {
				Engine.Print ("unity ads: " + placementId + " shown");
				options.resultCallback (viewerResult);
			}
		}
	}
}

namespace GoogleMobileAds.Api
{
}

// AppLovin's plug-in: its events go to the listener object by SendMessage, as the real one does.
public static class AppLovin
{
	static string listener;
	static bool inited, interstitial, rewarded;

	public static void SetUnityAdListener (string gameObjectName)
	{
		listener = gameObjectName;
	}

	/// <summary>
	/// The key is ignored in this stub, and init and loads succeed without one. AppLovin's plug-in
	/// passes the key on to its SDK.
	/// </summary>
	public static void SetSdkKey (string sdkKey)
	{
	}

	public static void InitializeSdk ()
	{
		inited = true;
	}

	public static void PreloadInterstitial ()
	{
		interstitial = inited;
	}

	public static bool HasPreloadedInterstitial ()
	{
		return interstitial;
	}

	public static void ShowInterstitial ()
	{
		if (interstitial) {
			interstitial = false;
			Engine.Print ("applovin: interstitial shown");
		}
	}

	public static void LoadRewardedInterstitial ()
	{
		rewarded = inited;
		Send (rewarded ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
	}

	public static bool IsIncentInterstitialReady ()
	{
		return rewarded;
	}

	public static void ShowRewardedInterstitial ()
	{
		if (rewarded) {
			rewarded = false;
			Engine.Print ("applovin: rewarded video shown");
			Send ("REWARDAPPROVEDINFO|10|coins");
			Send ("HIDDENREWARDED");
		}
	}

	static void Send (string ev)
	{
		GameObject target = listener != null ? GameObject.Find (listener) : null;
		if (target)
			target.SendMessage ("onAppLovinEventReceived", ev);
	}
}

using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using admob;
using Heyzap;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
	private static AdsManager _instance;

	public static AdsManager Instance {
		get {
			if (_instance == null) {
				_instance = (AdsManager)FindObjectOfType (typeof(AdsManager));
				DontDestroyOnLoad (_instance.gameObject);
			}

			return _instance;
		}
	}

	private admob.Admob ad;

	private HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag) {       
		if (adState.Equals ("show")) {
		}                                          
		if (adState.Equals ("hide")) {
		}                                           
		if (adState.Equals ("click")) {
		}                                           
		if (adState.Equals ("failed")) {
		}                                          
		if (adState.Equals ("available")) {
		}                                       
		if (adState.Equals ("fetch_failed")) {
		}                                       
		if (adState.Equals ("audio_starting")) {
		}                                      
		if (adState.Equals ("audio_finished")) {
		}
	};                                     


	int bannerAdPos;
	bool showAdmobInsterstitial;

	public static PurchaseHandler instance;

	string rewardedVideoID;

	bool isSmartBanner;

	string nativeAdID;
	int nativeHeight;
	int nativewidth;
	int nativeAdPos;

	public string BannerId, InterstitialId, UnityAdsId, HeyzapId, AppLovinSdkKey;
	public int BannerPosition;
	public bool SmartBanner;

	void Awake ()
	{
		HZInterstitialAd.SetDisplayListener (listener);
		if (_instance == null) {
			//If I am the first instance, make me the Singleton
			_instance = this;
			DontDestroyOnLoad (this);
		} else {
			//If a Singleton already exists and you find
			//another reference in scene, destroy it!
			if (this != _instance)
				Destroy (this.gameObject);
		}
	
	}

	// Use this for initialization
	void Start ()
	{   
		// Starts every network from the ids the scene sets.
		initAdmob (BannerId, InterstitialId, BannerPosition, SmartBanner);
		InitUnityadd (UnityAdsId);
		InitHeyzap (HeyzapId);
		InitAppLovin (AppLovinSdkKey);
		AppLovin.SetUnityAdListener (this.gameObject.name);
	
	}

	#region Admob

	public void initAdmob (string bannerId, string IntlId, int tempBannerPos, bool tempSmartBool)
	{
		if (bannerId != null && bannerId != string.Empty && IntlId != null && IntlId != string.Empty) {
			bannerAdPos = tempBannerPos;
			isSmartBanner = tempSmartBool;

			ad = admob.Admob.Instance ();
			ad.interstitialEventHandler += onInterstitialEvent;
			ad.rewardedVideoEventHandler += onRewardedVideoEvent;
			ad.initAdmob (bannerId, IntlId);

			ad.loadInterstitial ();

			Debug.Log ("admob inited -------------");
		}
	}

	public void showcustombanner ()
	{
		admob.Admob.Instance ().showBannerRelative (AdSize.Banner, AdPosition.TOP_RIGHT, 0, "BottomLeft");

		admob.Admob.Instance ().showBannerRelative (AdSize.MediumRectangle, AdPosition.BOTTOM_RIGHT, 0, "TopLeft");
	}

	public void ShowMediumCustomBanner ()
	{
		admob.Admob.Instance ().showBannerRelative (AdSize.MediumRectangle, AdPosition.TOP_RIGHT, 0, "TopLeft");
	}

	public void ShowMedium2Banner ()
	{

		admob.Admob.Instance ().showBannerRelative (AdSize.MediumRectangle, AdPosition.BOTTOM_RIGHT, 0, "TopLeft");
	}

	public void HideCustomBanner ()
	{

	    admob.Admob.Instance ().removeAllBanner ();
		
	}
	#endregion

	#region ApplovinInit

	public void InitAppLovin (string sdk_key)
	{
		if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
			AppLovin.SetSdkKey (sdk_key);
			AppLovin.InitializeSdk ();
		}

	}

	#endregion

	#region Post

	public void LoadApLovinRewardedVideo ()
	{
		if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
			AppLovin.LoadRewardedInterstitial ();
		}
	}

	public void ShowApLovinRewardedVideo ()
	{
		if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
			if (AppLovin.IsIncentInterstitialReady ()) {
				AppLovin.ShowRewardedInterstitial ();
			} else {
				AppLovin.LoadRewardedInterstitial ();
			}
		}
	}

	public void LoadAppLovin ()
	{
		if (PlayerPrefs.GetInt ("Removeads", 0) == 0) {
			AppLovin.PreloadInterstitial ();
		}	
	}

	public void ShowAppLovin ()
	{          if (PlayerPrefs.GetInt ("Removeads", 0) == 0 && AppLovin.HasPreloadedInterstitial ()) {
			AppLovin.ShowInterstitial ();
			AppLovin.PreloadInterstitial ();
		}
	}

	#endregion




	private void onRewardedVideoEvent (string eventName, string msg)
	{
		if (eventName == AdmobEvent.onRewarded) {

		} else if (eventName == AdmobEvent.onRewardedVideoStarted) {
		} else if (eventName == AdmobEvent.onAdFailedToLoad) {
		} else if (eventName == AdmobEvent.onAdLoaded) {
		} else if (eventName == AdmobEvent.onAdOpened) {
		} else if (eventName == AdmobEvent.onAdClosed) {
		}

	}

	private void onInterstitialEvent (string eventName, string msg)
	{
		if (eventName == AdmobEvent.onAdClosed) {
			ad.loadInterstitial ();
		}
	}

	#region AdmobBanner

	public void ShowBanner ()
	{
		if (isSmartBanner) {
			ad.showBannerRelative (AdSize.SmartBanner, bannerAdPos, 0, "defaultBanner");
		} else {
			ad.showBannerRelative (AdSize.Banner, bannerAdPos, 0, "defaultBanner");
		}
	}

	public void HideBanner ()
	{
		ad.removeBanner ("defaultBanner");
	}

	public void ShowInterstitial ()
	{

		if (ad.isInterstitialReady ()) {
			ad.showInterstitial ();
		} else {
			ad.loadInterstitial ();
		}

	}

	#endregion

	#region AdmobRewarded

	public void RequestRewardBasedVideo (string rewardedID)
	{
		ad.loadRewardedVideo (rewardedID);
		rewardedVideoID = rewardedID;
	}

	public void ShowRewardBasedVideo ()
	{
		if (ad.isRewardedVideoReady ()) {
			ad.showRewardedVideo ();
		} else {
			ad.loadRewardedVideo (rewardedVideoID);
		}
	}

	#endregion

	#region AdMobNative

	public void initNativeAds (string nativeID, int width, int height, int nativePos)
	{
		if (nativeID != string.Empty && nativeID != null) {
			nativeAdID = nativeID;
			nativeHeight = height;
			nativewidth = width;
			nativeAdPos = nativePos;

			#if UNITY_ANDROID
			ad.showNativeBannerRelative (new AdSize (nativewidth, nativeHeight), nativeAdPos, 0, nativeAdID, "defaultNativeBanner");

			#elif UNITY_IOS
		ad.showNativeBannerRelative(new AdSize (nativewidth,nativeHeight),nativeAdPos,0,nativeAdID,"defaultNativeBanner");

		#endif

			hideNativeAd ();
		}



	}

	public void showNativeAds ()
	{
		#if UNITY_ANDROID
		ad.showNativeBannerRelative (new AdSize (nativewidth, nativeHeight), nativeAdPos, 0, nativeAdID, "defaultNativeBanner");

		#elif UNITY_IOS
		ad.showNativeBannerRelative(new AdSize (nativewidth,nativeHeight),nativeAdPos,0,nativeAdID,"defaultNativeBanner");

		#endif
	}

	public void hideNativeAd ()
	{
		ad.removeNativeBanner ("defaultNativeBanner");
	}

	#endregion

	#region Unity Add

	public void InitUnityadd (string _unityid)
	{
		if (!Advertisement.isInitialized) {
			Advertisement.Initialize (_unityid);
		}
	}

	public void ShowUnityADS ()
	{

		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
	}

	#endregion

	#region Heyzap

	public void InitHeyzap (string heyzapAD)
	{
		HeyzapAds.Start (heyzapAD, HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.Fetch ();



	}

	public void heyzapShow ()
	{
		HZInterstitialAd.Show ();
		HZInterstitialAd.Fetch ();


	}

    public void showTestSuite() {
        HeyzapAds.ShowMediationTestSuite();
    }

	#endregion

	#region AdsSelect

	public void QuitFailHeyzappUnityApplovin ()
	{

		if (HZInterstitialAd.IsAvailable ()) {
			HZInterstitialAd.Show ();
		} else if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
	}

	public void PauseUnityHeyzappApplovin ()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else if (HZInterstitialAd.IsAvailable ()) {
			HZInterstitialAd.Show ();
		}
	}

	public void CompUnityApplovinAdmob ()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else if (AppLovin.HasPreloadedInterstitial ()) {
			AppLovin.ShowInterstitial ();
			AppLovin.PreloadInterstitial ();
		} else {
			ShowInterstitial ();
		}
	}

	public void showUnityAdmob ()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			ShowInterstitial ();
		}
	}

	public void showUnity ()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();

		}
	}

	public void showHeyzap ()
	{
		if (HZInterstitialAd.IsAvailable ()) {
			heyzapShow ();
		}
	}

	public void showRewardedUnity ()
	{
		if (Advertisement.IsReady ()) {
			ShowRewardedUnityADS ();
		}
	}

	#endregion

	#region RewardedUnityAd

	public void ShowRewardedUnityADS ()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ("rewardedVideo", new ShowOptions {
				resultCallback = result => {
					Debug.Log (result.ToString ());

					if (result == ShowResult.Finished) {

						Debug.Log ("Watched full Video . Result was :: " + result);

						if (PlayerPrefs.GetInt ("UserLevel") == 3) {
							GameManager.instance.MissionTime = 60;   
							GameManager.instance.MissionTargets [97].SetActive (false);
							
							Time.timeScale = 1;
						} else if (PlayerPrefs.GetInt ("UserLevel") == 4) {
							PlayerPrefs.SetInt ("CarDamaged", 0);
							GameManager.instance.MissionTargets [90].SetActive (true);
							GameManager.instance.MissionTargets [97].SetActive (false);
					
							Time.timeScale = 1;
						} else if (PlayerPrefs.GetInt ("UserLevel") == 5) {
							GameManager.instance.MissionTime = 60;   
							GameManager.instance.MissionTargets [97].SetActive (false);
							
							Time.timeScale = 1;
						} else if (PlayerPrefs.GetInt ("UserLevel") == 8) {
							GameManager.instance.MissionTime = 60;   
							GameManager.instance.MissionTargets [97].SetActive (false);
							
							Time.timeScale = 1; 
						} else if (PlayerPrefs.GetInt ("UserLevel") == 10) {
							GameManager.instance.MissionTime = 60;   
							GameManager.instance.MissionTargets [97].SetActive (false);
							
							Time.timeScale = 1;
						}
					}
				else {
						Debug.Log ("No award given. Result was :: " + result);
					}
				}
			});
		} else {
			Debug.Log ("UnityAD Failed to Fetch");
		}
	}

	#endregion
	#region ApplovinRewardedVideo


	private void onAppLovinEventReceived (string ev)
	{
		if (ev.Contains ("REWARDAPPROVEDINFO")) {
			var a = new char[]{ '|' };
			var parameters = ev.Split (a);
			var amount = double.Parse (parameters [1]);
			var state = parameters [2];

		} else if (ev.Contains ("LOADEDREWARDED")) {
		} else if (ev.Contains ("LOADREWARDEDFAILED")) {
		} else if (ev.Contains ("HIDDENREWARDED")) {
			LoadApLovinRewardedVideo ();
		}
	}

	private static Action<ShowResult> ay;
	private static HZInterstitialAd.AdDisplayListener az;
	#endregion
}

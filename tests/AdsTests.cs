/*
 * Exercises the ad wrappers through the AdsManager singleton and the printed log. Each test first
 * runs a tenth of a second so the managers start. Then it either calls AdsManager methods and
 * compares only the log lines printed after a recorded length, or drives the video offer with
 * clicks and checks prefs, panels and time scale.
 */
using System;
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : Play
{
	/// <summary>
	/// Returns only the lines printed after mark, a length of Printed taken just before the calls
	/// under test. With a mark of 120, the first 120 characters are skipped, and blank entries from
	/// consecutive newlines are dropped.
	/// </summary>
	string[] Since (int mark)
	{
		return Printed.Substring (mark).Split (Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void AdmobStartsFromTheSceneIdsAndShowsBannersInterstitialRewardedAndNative ()
	{
		Run ("wait 0.1");
		Assert.Contains ("admob inited", Printed);
		AdsManager ads = AdsManager.Instance;
		int mark = Printed.Length;
		ads.ShowBanner ();
		ads.showcustombanner ();
		ads.ShowMediumCustomBanner ();
		ads.HideBanner ();
		ads.HideCustomBanner ();
		ads.ShowInterstitial ();
		ads.ShowInterstitial ();
		ads.RequestRewardBasedVideo ("rewarded-id");
		ads.ShowRewardBasedVideo ();
		ads.initNativeAds ("native-id", 320, 100, AdPosition.BOTTOM_CENTER);
		ads.showNativeAds ();
		// The last three lines come from initNativeAds and showNativeAds together: the native
		// banner is shown, removed and shown again.
		Assert.Equal (new[] {
			"admob: banner defaultBanner 320x50 shown at 5",
			"admob: banner BottomLeft 320x50 shown at 3",
			"admob: banner TopLeft 300x250 shown at 6",
			"admob: banner TopLeft 300x250 shown at 3",
			"admob: banner defaultBanner removed",
			"admob: all banners removed",
			"admob: interstitial shown",
			"admob: interstitial shown",
			"admob: rewarded video shown",
			"admob: native defaultNativeBanner 320x100 shown at 5",
			"admob: native defaultNativeBanner removed",
			"admob: native defaultNativeBanner 320x100 shown at 5"
		}, Since (mark));
	}

	[Fact]
	public void AppLovinHeyzapAndTheSelectionCallsShowTheirNetworkUnlessRemoveadsIsSet ()
	{
		Run ("wait 0.1");
		AdsManager ads = AdsManager.Instance;
		int mark = Printed.Length;
		ads.LoadAppLovin ();
		ads.ShowAppLovin ();
		ads.LoadApLovinRewardedVideo ();
		ads.ShowApLovinRewardedVideo ();
		Assert.True (AppLovin.IsIncentInterstitialReady ());
		ads.showHeyzap ();
		ads.showTestSuite ();
		ads.QuitFailHeyzappUnityApplovin ();
		ads.PauseUnityHeyzappApplovin ();
		ads.CompUnityApplovinAdmob ();
		ads.showUnityAdmob ();
		// The expected list has no lines after this key is set, so the last three calls must print
		// nothing.
		PlayerPrefs.SetInt ("Removeads", 1);
		ads.LoadAppLovin ();
		ads.ShowAppLovin ();
		ads.ShowApLovinRewardedVideo ();
		Assert.Equal (new[] {
			"applovin: interstitial shown",
			"applovin: rewarded video shown",
			"heyzap: interstitial shown",
			"heyzap: test suite shown",
			"heyzap: interstitial shown",
			"unity ads: video shown",
			"unity ads: video shown",
			"unity ads: video shown"
		}, Since (mark));
	}

	[Fact]
	public void UnityAdsRewardsOnlyAFinishedViewAndRemoveAdsHidesTheBanners ()
	{
		Run ("wait 0.1");
		Assert.True (Advertisement.isInitialized);
		PlayerPrefs.SetInt ("RemoveAds", 1);
		Level (4);
		Assert.DoesNotContain ("defaultBanner", Printed);
		PlayerPrefs.SetInt ("CarDamaged", 1);
		Run ("wait 0.1");
		Assert.True (Active ("VideoOffer"));
		Assert.Equal (0f, Time.timeScale);
		// viewerResult is static, so the finally block puts Finished back even if the click
		// throws. This keeps the skipped result from reaching the later click and other tests.
		Advertisement.viewerResult = ShowResult.Skipped;
		try {
			Run ("click WatchVideoButton");
		} finally {
			Advertisement.viewerResult = ShowResult.Finished;
		}
		Assert.Contains ("No award given. Result was :: Skipped", Printed);
		Assert.Equal (1, Pref ("CarDamaged"));
		Run ("click WatchVideoButton", "wait 0.1");
		Assert.Equal (0, Pref ("CarDamaged"));
		Assert.False (Active ("VideoOffer"));
		Assert.True (Active ("Minimap"));
		Assert.Equal (1f, Time.timeScale);
	}
}

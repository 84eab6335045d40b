/*
 * Checks the ad layer end to end: each test launches the menu with chosen options, runs the text
 * commands Menu.Command accepts and checks what is printed. A network is given no fill by passing
 * it an empty ad id, and time passes only through wait commands, one frame each. Launch can be
 * called again within a test to start over with other options.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class AdsTests : MenuTest {
	[Fact]
	public void OneAdsManagerIsKeptAndFoundWhenNoneHasWoken () {
		Launch ();
		var first = AdsManager.Instance;
		// A second Build after a level load must still leave one AdsManager, and clearing the
		// private _instance shows Instance finding the live one again.
		Run ("load 2");
		Menu.Build (Menu.Options ());
		Assert.Same (first, AdsManager.Instance);
		Assert.Single (Engine.Objects, o => o.name == "AdsManager");
		typeof (AdsManager).GetField ("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, null);
		Assert.Same (first, AdsManager.Instance);
	}

	[Fact]
	public void AdmobBannerIsBuiltAtItsCornerAndLoadsHidden () {
		Launch ("--banner-left", "true");
		Assert.Contains ("AdMob banner on screen at TopLeft: admob-banner", After ("wait 1"));
		Assert.Contains ("AdMob banner hidden: admob-banner", After ("AdsManager.hideBanner"));
		// After a hide, a banner built for a new id stays off screen until showBanner.
		Assert.DoesNotContain ("AdMob banner", After ("AdsManager.initAdmobBanner other", "wait 1"));
		Assert.Contains ("AdMob banner on screen at TopLeft: other", After ("AdsManager.showBanner"));
	}

	[Fact]
	public void AdmobInterstitialIsQueuedUntilLoadedAndReloadedWhenClosed () {
		Launch ();
		// A show before the ad has loaded prints nothing yet but shows once it loads, and the ad
		// is loaded again after it closes.
		Assert.Empty (Shown ("AdsManager.ShowadmobInterstitial"));
		Assert.Equal (new[] { "AdMob interstitial" }, Shown ("wait 1"));
		Assert.Equal (new[] { "AdMob interstitial", "AdMob interstitial" }, Shown ("AdsManager.ShowadmobInterstitial", "wait 1", "AdsManager.ShowadmobInterstitial"));
	}

	[Fact]
	public void HideAdmobInterstitialCancelsTheQueuedShow () {
		Launch ();
		Assert.Empty (Shown ("AdsManager.ShowadmobInterstitial", "AdsManager.HideAdmobInterstitial", "wait 2"));
	}

	[Fact]
	public void UnityAdsInitialiseOnceAndShowReadyVideos () {
		Launch ();
		// A second InitUnityadd after setup does not initialise again.
		Assert.DoesNotContain ("Unity Ads initialising", After ("wait 1", "AdsManager.InitUnityadd unity-game"));
		Assert.Equal (new[] { "Unity Ads video", "Unity Ads video" }, Shown ("AdsManager.ShowUnityADS", "wait 1", "AdsManager.showUnity"));
		Assert.Contains ("Unity Ads video shown: unity-game\nFinished\nWatched full Video . Result was :: Finished\n", After ("wait 1", "AdsManager.showRewardedUnity"));
		// Straight after a rewarded video none is ready, so the fetch fails.
		Assert.Contains ("UnityAD Failed to Fetch", After ("AdsManager.ShowRewardedUnityADS"));
	}

	[Fact]
	public void HeyzapShowsWhenAvailableAndFetchesTheNext () {
		Launch ();
		// Two shows in a row give one ad: the second has nothing until the next fetch.
		Assert.Equal (new[] { "Heyzap interstitial" }, Shown ("wait 1", "AdsManager.showHeyzap", "AdsManager.showHeyzap"));
		Assert.Equal (new[] { "Heyzap interstitial" }, Shown ("wait 1", "AdsManager.heyzapShow"));
		Assert.Contains ("Heyzap mediation test suite opened", After ("AdsManager.showTestSuite"));
	}

	[Fact]
	public void FacebookInterstitialIsShownDisposedAndLoadedAgainFiveSecondsLater () {
		Launch ();
		Assert.Contains ("Interstitial ad loaded.", After ("wait 1"));
		// With the default watch time of 0 the ad closes and is disposed within the show command.
		Assert.Equal ("Facebook interstitial shown: fb-interstitial\nInterstitial ad logged impression.\nInterstitial ad did close.\nFacebook InterstitialAd disposed: fb-interstitial\n", After ("AdsManager.ShowFbInterstitial"));
		// The show and 5.9 seconds make 5.92 seconds and the next 0.2 seconds 6.12, so the reload
		// comes between them.
		Assert.Empty (After ("wait 5.9"));
		Assert.Contains ("Interstitial ad loaded.", After ("wait 0.2"));
		// With seven seconds of watching, eight seconds of waiting leave the next ad ready to
		// show.
		Launch ("--fb-watch", "7");
		Run ("wait 1", "AdsManager.ShowFbInterstitial", "wait 8");
		Assert.Equal (new[] { "Facebook interstitial" }, Shown ("AdsManager.ShowFbInterstitial"));
	}

	[Fact]
	public void FacebookInterstitialIsLoadedAgainEvenWhenNoneWasShown () {
		Launch ("--fb-interstitial", "");
		Assert.Contains ("Interstitial ad failed to load with error: No fill", After ("wait 1"));
		Assert.Empty (Shown ("AdsManager.ShowFbInterstitial"));
		// A failed load is tried again without any show.
		Assert.Contains ("Interstitial ad failed to load with error: No fill", After ("wait 6.1"));
	}

	[Fact]
	public void FacebookBannerCyclesPositionsAndIsRedrawnOnRotation () {
		Launch ();
		Assert.Contains ("Banner loaded.\nFacebook banner on screen at y 100: fb-banner\nBanner logged impression.\n", After ("wait 1"));
		var redrawn = After ("AdsManager.ChangePosition", "AdsManager.ChangePosition", "rotate", "AdsManager.ChangePosition", "AdsManager.ChangePosition");
		// The text between " at " and the colon of each line: rotation redraws at the current
		// place, BOTTOM again, then the cycle goes on to y 100 and TOP.
		Assert.Equal (new[] { "TOP", "BOTTOM", "BOTTOM", "y 100", "TOP" }, redrawn.Split ('\n', System.StringSplitOptions.RemoveEmptyEntries).Select (l => l.Split (" at ")[1].Split (':')[0]));
		Assert.Contains ("Facebook AdView disposed: fb-banner", After ("AdsManager.LoadFbBanner"));
	}

	// The first network with an ad wins; one with no fill passes to the next.
	[Theory]
	[InlineData ("levelfailed", "", "Unity Ads video")]
	[InlineData ("levelfailed", "unity", "Facebook interstitial")]
	[InlineData ("Levelcomplete", "", "Heyzap interstitial")]
	[InlineData ("Levelcomplete", "heyzap", "Facebook interstitial")]
	[InlineData ("Levelcomplete", "heyzap fb-interstitial", "Unity Ads video")]
	[InlineData ("Levelpaused", "", "AdMob interstitial")]
	[InlineData ("Levelpaused", "admob-interstitial", "Facebook interstitial")]
	[InlineData ("Levelpaused", "admob-interstitial fb-interstitial", "Unity Ads video")]
	[InlineData ("Levelquit", "", "Heyzap interstitial")]
	[InlineData ("Levelquit", "heyzap", "Unity Ads video")]
	[InlineData ("showUnityAdmob", "", "Unity Ads video")]
	[InlineData ("showUnityAdmob", "unity", "AdMob interstitial")]
	[InlineData ("ShowAdmobHeyzap", "", "AdMob interstitial")]
	[InlineData ("ShowAdmobHeyzap", "admob-interstitial", "Heyzap interstitial")]
	public void LevelEventAdsFallBackInOrder (string method, string noFill, string shown) {
		// "heyzap fb-interstitial" becomes --heyzap "" --fb-interstitial "".
		Launch (noFill.Split (' ', System.StringSplitOptions.RemoveEmptyEntries).SelectMany (id => new[] { "--" + id, "" }).ToArray ());
		Assert.Equal (new[] { shown }, Shown ("wait 1", "AdsManager." + method));
	}

	[Fact]
	public void DestroyingTheAdsManagerDisposesItsFacebookUnits () {
		Launch ();
		Run ("wait 1");
		Object.Destroy (AdsManager.Instance.gameObject);
		// The interstitial is disposed before the banner, each followed by its own destroyed line.
		Assert.EndsWith ("Facebook InterstitialAd disposed: fb-interstitial\nInterstitialAdTest was destroyed!\nFacebook AdView disposed: fb-banner\nAdViewTest was destroyed!\n", Output);
	}
}

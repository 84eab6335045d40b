// Stand-in for the Google Mobile Ads (AdMob) SDK: only the members that AdsManager calls. No network and no
// canned fill: an empty ad unit id gets no fill; any other loads one second of game time after LoadAd.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdPosition {
		TopLeft,
		TopRight
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize (320, 50);
		public AdSize (int width, int height) {
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class BannerView {
		readonly string id;
		readonly AdPosition position;
		bool loaded, shown, onScreen;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			id = adUnitId;
			this.position = position;
		}
		public void LoadAd (AdRequest request) {
			if (!string.IsNullOrEmpty (id))
				Engine.Schedule (1, () => {
					loaded = true;
					Draw ();
				});
		}
		public void Show () {
			shown = true;
			Draw ();
		}
		public void Hide () {
			shown = false;
			Draw ();
		}

		// The banner is on screen once it is both loaded and shown.
		void Draw () {
			if (onScreen == (loaded && shown))
				return;
			onScreen = loaded && shown;
			Debug.Log (onScreen ? $"AdMob banner on screen at {position}: {id}" : "AdMob banner hidden: " + id);
		}
	}

	public class InterstitialAd {
		readonly string id;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;

		public InterstitialAd (string adUnitId) {
			id = adUnitId;
		}
		public void LoadAd (AdRequest request) {
			if (!string.IsNullOrEmpty (id))
				Engine.Schedule (1, () => {
					loaded = true;
					OnAdLoaded?.Invoke (this, EventArgs.Empty);
				});
		}
		public bool IsLoaded () => loaded;
		// The player closes the ad at once.
		public void Show () {
			if (!loaded)
				return;
			loaded = false;
			Debug.Log ("AdMob interstitial shown: " + id);
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}

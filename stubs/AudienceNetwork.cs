// Stand-in for the Facebook Audience Network SDK: only the members that AdsManager calls. No network and no
// canned fill: a unit with an empty placement id fails to load, any other loads, one second of game time after
// LoadAd. Dispose ends a unit.
using System;
using UnityEngine;

namespace AudienceNetwork {
	public enum AdPosition {
		TOP,
		BOTTOM,
		CUSTOM
	}

	public enum AdSize {
		BANNER_HEIGHT_50
	}

	public abstract class AdUnit : IDisposable {
		protected readonly string id;
		protected bool loaded, disposed;

		protected AdUnit (string placementId) {
			id = placementId;
		}
		public void Register (GameObject gameObject) {
		}
		protected void Load (Action didLoad, Action<string> didFail) => Engine.Schedule (1, () => {
			if (disposed)
				return;
			if (string.IsNullOrEmpty (id))
				didFail ("No fill");
			else {
				loaded = true;
				didLoad ();
			}
		});
		public void Dispose () {
			disposed = true;
			Debug.Log ($"Facebook {GetType ().Name} disposed: {id}");
		}
	}

	public class InterstitialAd : AdUnit {
		public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, InterstitialAdDidClose, interstitialAdActivityDestroyed;
		public Action<string> InterstitialAdDidFailWithError;
		// How long the player keeps a shown ad open before closing it.
		public static float watchSeconds;

		public InterstitialAd (string placementId) : base (placementId) {
		}
		public void LoadAd () => Load (() => InterstitialAdDidLoad?.Invoke (), error => InterstitialAdDidFailWithError?.Invoke (error));
		// The player closes the ad after watchSeconds of game time, and its activity ends.
		public void Show () {
			if (!loaded || disposed)
				return;
			loaded = false;
			Debug.Log ("Facebook interstitial shown: " + id);
			InterstitialAdWillLogImpression?.Invoke ();
			Engine.Schedule (watchSeconds, () => {
				InterstitialAdDidClose?.Invoke ();
				interstitialAdActivityDestroyed?.Invoke ();
			});
		}
	}

	public class AdView : AdUnit {
		public Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
		public Action<string> AdViewDidFailWithError;
		bool seen;

		public AdView (string placementId, AdSize size) : base (placementId) {
		}
		// A disposed view tests false.
		public static implicit operator bool (AdView view) => view != null && !view.disposed;
		public void LoadAd () => Load (() => AdViewDidLoad?.Invoke (), error => AdViewDidFailWithError?.Invoke (error));
		public void Show (double y) => Draw ("y " + y);
		public void Show (AdPosition position) => Draw (position.ToString ());

		void Draw (string at) {
			if (!loaded || disposed)
				return;
			Debug.Log ($"Facebook banner on screen at {at}: {id}");
			if (!seen)
				AdViewWillLogImpression?.Invoke ();
			seen = true;
		}
	}
}

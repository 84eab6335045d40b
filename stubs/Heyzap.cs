// Stand-in for the Heyzap SDK: only the members that AdsManager calls. No network and no canned fill: with an
// empty publisher id Fetch gets no fill; with any other an interstitial is available one second of game time
// after Fetch.
using UnityEngine;

namespace Heyzap {
	public static class HeyzapAds {
		internal static string publisher;

		internal static void Reset () {
			publisher = null;
			HZInterstitialAd.available = false;
		}
		public static void Start (string publisherId, int options) {
			Debug.Log ("Heyzap started: " + publisherId);
			publisher = publisherId;
		}
		public static void ShowMediationTestSuite () => Debug.Log ("Heyzap mediation test suite opened");
	}

	public static class HZInterstitialAd {
		internal static bool available;

		public static void Fetch () {
			if (!string.IsNullOrEmpty (HeyzapAds.publisher))
				Engine.Schedule (1, () => available = true);
		}
		public static bool IsAvailable () => available;
		// The player closes the ad at once.
		public static void Show () {
			if (!available)
				return;
			available = false;
			Debug.Log ("Heyzap interstitial shown: " + HeyzapAds.publisher);
		}
	}
}

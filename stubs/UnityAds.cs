// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): only the members that AdsManager calls. No
// network and no canned fill: an empty game id gets no fill; any other is initialised and has a video ready one
// second of game time after Initialize, and, as the SDK does by itself, again one second after each show.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static string game;
		static bool ready;
		public static bool isInitialized { get; private set; }

		internal static void Reset () {
			game = null;
			ready = isInitialized = false;
		}
		public static void Initialize (string gameId) {
			Debug.Log ("Unity Ads initialising: " + gameId);
			game = gameId;
			Load ();
		}
		static void Load () {
			if (!string.IsNullOrEmpty (game))
				Engine.Schedule (1, () => isInitialized = ready = true);
		}
		public static bool IsReady () => ready;
		// The player watches the whole video at once.
		public static void Show (string placementId = null, ShowOptions showOptions = null) {
			if (!ready)
				return;
			ready = false;
			Debug.Log ("Unity Ads video shown: " + game);
			showOptions?.resultCallback?.Invoke (ShowResult.Finished);
			Load ();
		}
	}
}

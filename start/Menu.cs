// The start: does the engine's part for the menu scene, on the stand-ins in stubs/. It builds the scene as its
// inspector would wire it, hands AdsManager its ad ids as the game does, then reads commands from standard
// input, one a line, each followed by one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Menu {
	/// <summary>
	/// Game seconds per engine step; every command and wait counts in these, so one second is 50
	/// steps.
	/// </summary>
	public const float Frame = 0.02f;

	/// <summary>
	/// A bad argument prints the usage line to standard error and exits with 2 before anything
	/// launches. Otherwise commands run until input ends or Engine.quit is set; quit is tested
	/// before each read, so a command that quits stops the loop at once.
	/// </summary>
	static int Main (string[] args) {
		Dictionary<string, string> options;
		try {
			options = Options (args);
		} catch (ArgumentException e) {
			Console.Error.WriteLine (e.Message);
			return 2;
		}
		Launch (options);
		for (string line; !Engine.quit && (line = Console.ReadLine ()) != null;)
			Command (line);
		return 0;
	}

	public static Dictionary<string, string> Options (params string[] args) {
		// Defaults for every option; only these names are accepted. The system-memory default is
		// the available memory in megabytes, e.g. 8589934592 bytes >> 20 = 8192.
		var options = new Dictionary<string, string> {
			["prefs"] = "menu.prefs",
			["graphics-memory"] = "0",
			["system-memory"] = (GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes >> 20).ToString (),
			["banner-left"] = "false",
			["admob-banner"] = "admob-banner",
			["admob-interstitial"] = "admob-interstitial",
			["unity"] = "unity-game",
			["heyzap"] = "heyzap-publisher",
			["fb-interstitial"] = "fb-interstitial",
			["fb-banner"] = "fb-banner",
			["fb-watch"] = "0",
		};
		// Arguments go in name-value pairs with leading dashes trimmed, so "--prefs x" and "prefs
		// x" are the same; a repeated name keeps its last value.
		for (int i = 0; i < args.Length; i += 2) {
			// An odd count fails on its last name: with three arguments, i = 2 has no value after
			// it.
			if (i + 1 == args.Length || !options.ContainsKey (args[i].TrimStart ('-')))
				throw new ArgumentException ("usage: --OPTION VALUE ..., with the options " + string.Join (", ", options.Keys));
			options[args[i].TrimStart ('-')] = args[i + 1];
		}
		return options;
	}

	// A launch of the game: the device, the menu scene, the ad networks, then the scene's first frame.
	public static void Launch (Dictionary<string, string> options) {
		Engine.Reset (options["prefs"]);
		SystemInfo.graphicsMemorySize = int.Parse (options["graphics-memory"]);
		SystemInfo.systemMemorySize = int.Parse (options["system-memory"]);
		// Device sizes and the watch time are set before Build, so the components see them from
		// the first frame.
		AudienceNetwork.InterstitialAd.watchSeconds = float.Parse (options["fb-watch"]);
		Build (options);
		// Read only after Build, when the scene already holds its AdsManager.
		var ads = AdsManager.Instance;
		// Set before initAdmobBanner, which builds the banner at its corner; with "--banner-left
		// true" the tests see TopLeft.
		AdsManager.BannerAtLeft = bool.Parse (options["banner-left"]);
		ads.initAdmobBanner (options["admob-banner"]);
		ads.initAdmobInterstitial (options["admob-interstitial"]);
		ads.InitUnityadd (options["unity"]);
		ads.InitHeyzap (options["heyzap"]);
		ads.LoadInterstitial ();
		ads.LoadFbBanner ();
		// The scene's first frame runs only after every network has been set up.
		Engine.Step (Frame);
	}

	// The menu scene: one object per thing, each field set as the inspector sets it.
	public static void Build (Dictionary<string, string> options) {
		var ads = Add<AdsManager> ("AdsManager");
		// These fields are private, so they are set by reflection as the inspector sets them.
		Serialized (ads, "FbInt", options["fb-interstitial"]);
		Serialized (ads, "Fbbanner", options["fb-banner"]);
		var sound = Add<SoundManager> ("SoundManager");
		// Both sources sit on the SoundManager's object and are handed to main_menu below, so the
		// two components drive the same sources.
		sound.bgMusicMenu = sound.gameObject.AddComponent<AudioSource> ();
		sound.bgMusicGameplay = sound.gameObject.AddComponent<AudioSource> ();
		Add<music> ("music");
		var click = Add<AudioSource> ("click");
		// One main and one settings panel, shared by main_menu, GraphicsSetings and Remove_ads, so
		// one component's SetActive is seen by the others.
		GameObject main = Panel ("main panel", false), setting = Panel ("settings panel", true);

		var menu = Add<main_menu> ("main_menu");
		menu.setting = setting;
		menu.main = main;
		menu.quit = Panel ("quit panel", false);
		menu.bgMusicMenu = sound.bgMusicMenu;
		menu.bgMusicGameplay = sound.bgMusicGameplay;
		menu.click = click;
		menu.musicSlider = Add<Slider> ("music slider");
		menu.soundSlider = Add<Slider> ("sound slider");

		var graphics = Add<GraphicsSetings> ("GraphicsSetings");
		graphics.RecomendedSettings = Add<Text> ("recommendation");
		graphics.RecomendedSettings_2 = Add<Text> ("recommendation 2");
		graphics.menu = main;
		graphics.setting = setting;
		graphics.graphic_panal = Panel ("graphics panel", true);
		graphics.msg_box = Panel ("message box", false);
		graphics.LButton = Button ("Low");
		graphics.MButton = Button ("Medium");
		graphics.HButton = Button ("High");
		graphics.LButton2 = Button ("Low 2");
		graphics.MButton2 = Button ("Medium 2");
		graphics.HButton2 = Button ("High 2");
		graphics.onn = Button ("sound on");
		graphics.off = Button ("sound off");
		graphics.click = click;

		var shop = Add<Remove_ads> ("Remove_ads");
		shop.Ad_Cash_Button = Panel ("ad-cash button", true);
		shop.Remove_ads_button = Panel ("remove-ads button", true);
		shop.MainMenue_panal = main;
		shop.Ad_cash_panal = Panel ("ad-cash panel", false);
		shop.Remove_ads_panal = Panel ("remove-ads panel", false);
		shop.buy_with_real_money_panal = Panel ("real-money panel", false);
		shop.ads_removed_panal = Panel ("ads-removed panel", false);
		shop.Not_enough_cash_panal = Panel ("not-enough-cash panel", false);
		shop.NO_Ads = Panel ("no-ads panel", false);
	}

	/// <summary>
	/// Each call makes a new object, so one name used twice gives two objects.
	/// </summary>
	static T Add<T> (string name) where T : Component, new () => new GameObject (name).AddComponent<T> ();
	/// <summary>
	/// A button is an object with an Image, so show prints its colour.
	/// </summary>
	static GameObject Button (string name) => Add<Image> (name).gameObject;
	static GameObject Panel (string name, bool active) {
		var panel = new GameObject (name);
		panel.SetActive (active);
		return panel;
	}
	static void Serialized (Object target, string field, string value) =>
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (target, value);

	// Runs one command, then one frame; a wrong command prints one error line.
	public static void Command (string line) {
		// Empty entries are dropped, so a blank line gives no words, hits case null and just runs
		// a frame.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.FirstOrDefault ()) {
			case null:
				break;
			case "slider":
				var menu = Live<main_menu> ();
				var value = float.Parse (words[2]);
				if (words[1] == "music") {
					// The slider's value is set first, then its handler is called as the slider's
					// change event would call it.
					menu.musicSlider.value = value;
					menu.SetMusic (value);
				} else if (words[1] == "sound") {
					menu.soundSlider.value = value;
					menu.SetSound (value);
				} else
					throw new ArgumentException ("no slider " + words[1]);
				break;
			case "key":
				Engine.Press (Enum.Parse<KeyCode> (words[1]));
				// With no time given, "0" makes Wait step nothing extra, leaving only the
				// command's own frame.
				Wait (words.Length > 2 ? words[2] : "0");
				break;
			case "wait":
				Wait (words[1]);
				break;
			case "rotate":
				// Any orientation other than Portrait turns to Portrait.
				Screen.orientation = Screen.orientation == ScreenOrientation.Portrait ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
				break;
			case "load":
				Application.LoadLevel (int.Parse (words[1]));
				break;
			case "pref":
				// Every word between the first and last is the key: "pref High Score 3" sets "High
				// Score" to 3.
				PlayerPrefs.SetInt (string.Join (" ", words[1..^1]), int.Parse (words[^1]));
				break;
			case "show":
				Show ();
				break;
			default:
				Call (words);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine ("error: " + e.Message);
		}
		Engine.Step (Frame);
	}

	// Frames for that much game time, the last of them the command's own.
	static void Wait (string seconds) {
		// One step fewer than the time needs, since Command steps once more: "wait 1" gives 50
		// frames, 49 here, counting 50 down to 2. A time under one frame steps nothing here.
		for (var frames = Math.Round (float.Parse (seconds) / Frame); frames > 1; frames--)
			Engine.Step (Frame);
	}

	// Type.method [argument]: a public method of the live component of that type, called as a button calls it.
	static void Call (string[] words) {
		// "AdsManager.showBanner" splits into a type and a method; any other number of dots is an
		// unknown command.
		var name = words[0].Split ('.');
		var type = name.Length == 2 ? typeof (AdsManager).Assembly.GetType (name[0]) : null;
		if (type == null)
			throw new ArgumentException ("unknown command " + words[0]);
		// DeclaredOnly keeps out methods the type inherits, such as those of MonoBehaviour.
		var method = type.GetMethod (name[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
			?? throw new ArgumentException ("unknown method " + words[0]);
		// Each parameter takes the next word, converted to its type; "AdsManager.initAdmobBanner
		// other" passes "other", and extra words are ignored.
		var arguments = method.GetParameters ().Select ((p, i) => Convert.ChangeType (words[i + 1], p.ParameterType)).ToArray ();
		// DoNotWrapExceptions lets the method's own exception reach Command's catch with its own
		// message instead of a TargetInvocationException.
		method.Invoke (Live<Component> (type), BindingFlags.DoNotWrapExceptions, null, arguments, null);
	}

	static T Live<T> (Type type = null) where T : Object =>
		(T) Object.FindObjectOfType (type ?? typeof (T)) ?? throw new ArgumentException ("no " + (type ?? typeof (T)).Name + " in the scene");

	static void Show () {
		// One line per object: its name, on or off, then each component with its state.
		foreach (var g in Engine.Objects)
			Console.WriteLine (string.Join (", ", g.GetComponents<Component> ().Select (Describe).Prepend ($"{g.name} [{(g.activeSelf ? "on" : "off")}]")));
		Console.WriteLine ($"listener volume {AudioListener.volume}, quality level {QualitySettings.GetQualityLevel ()}, loaded level {Application.loadedLevel}, {Screen.orientation}");
		Console.WriteLine ("prefs: " + string.Join (", ", Engine.Prefs.Select (p => p.Key + " = " + p.Value)));
	}

	/// <summary>
	/// Kinds with state worth seeing print it; any other component prints its type name.
	/// </summary>
	static string Describe (Component c) => c switch {
		Text text => $"text \"{text.text}\"",
		Image image => "colour " + image.color,
		Slider slider => "value " + slider.value,
		AudioSource audio => "volume " + audio.volume + (audio.isPlaying ? " playing" : " stopped"),
		_ => c.GetType ().Name
	};
}

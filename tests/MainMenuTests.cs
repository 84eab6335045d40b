/*
 * Drives main_menu and the music object through launches and named commands, then checks panel
 * states, audio volumes, saved PlayerPrefs, the loaded level, the surviving objects and what the
 * ad and URL stubs write to the console. Each test keeps one prefs file across its launches, so a
 * second Launch reads what the first saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : MenuTest {
	[Fact]
	public void MenuOpensAndFirstLaunchSavesFullVolumes () {
		Launch ();
		var menu = Live<main_menu> ();
		Assert.True (menu.bgMusicMenu.isPlaying);
		Assert.Equal (new[] { false, true }, Active (menu.setting, menu.main));
		// The AdMob stub loads one second of game time after LoadAd, so the banner line only
		// appears during the wait.
		Assert.Contains ("AdMob banner on screen at TopRight: admob-banner", After ("wait 1"));
		Assert.Equal (new[] { 1f, 1f }, new[] { PlayerPrefs.GetFloat ("Music Lvl"), PlayerPrefs.GetFloat ("Sound Lvl") });
		Assert.Equal (new[] { 1f, 1f, 1f, 1f, 1f }, new[] { menu.bgMusicMenu.volume, menu.bgMusicGameplay.volume, AudioListener.volume, menu.musicSlider.value, menu.soundSlider.value });
	}

	[Fact]
	public void SlidersSetVolumesAtOnceAndOkSavesThemForTheNextLaunch () {
		Launch ();
		var menu = Live<main_menu> ();
		Run ("main_menu.on_setting", "slider music 0.4", "slider sound 0.2");
		Assert.True (menu.setting.activeSelf);
		Assert.Equal (new[] { 0.4f, 0.4f, 0.2f }, new[] { menu.bgMusicMenu.volume, menu.bgMusicGameplay.volume, AudioListener.volume });
		// The sliders change volumes at once but save nothing until ok.
		Assert.Equal (1f, PlayerPrefs.GetFloat ("Music Lvl"));
		Run ("main_menu.ok");
		Assert.False (menu.setting.activeSelf);
		Launch ();
		menu = Live<main_menu> ();
		Assert.Equal (new[] { 0.4f, 0.4f, 0.2f, 0.4f, 0.2f }, new[] { menu.bgMusicMenu.volume, menu.bgMusicGameplay.volume, AudioListener.volume, menu.musicSlider.value, menu.soundSlider.value });
	}

	[Theory]
	[InlineData ("main_menu.on_ply")]
	[InlineData ("main_menu.on_car")]
	public void PlayLoadsSceneTwoKeepingAdsAndMusic (string button) {
		Launch ();
		Run (button);
		Assert.Equal (2, Application.loadedLevel);
		// LoadLevel destroys all but kept objects, so only these two, in this order, remain.
		Assert.Equal (new[] { "AdsManager", "music" }, Engine.Objects.Select (o => o.name));
	}

	[Fact]
	public void LinksOpenTheirAddresses () {
		Launch ();
		var opened = After ("main_menu.RateUs", "main_menu.MoreGames", "main_menu.privacy");
		Assert.Equal ("Open URL: https://play.google.com/store/apps/details?id=com.example.game\nOpen URL: https://play.google.com/store/apps/developer?id=Example+Studio\nOpen URL: \n", opened);
	}

	[Fact]
	public void EscapeOrQuitsShowTheQuitPanelWithAnAd () {
		Launch ();
		var menu = Live<main_menu> ();
		// The Heyzap stub has an interstitial one second after Fetch, hence the wait before
		// Escape.
		Assert.Equal (new[] { "Heyzap interstitial" }, Shown ("wait 1", "key Escape 0.5"));
		Assert.True (menu.quit.activeSelf);
		menu.main.SetActive (false);
		Run ("main_menu.wapes");
		Assert.Equal (new[] { false, true }, Active (menu.quit, menu.main));
		Assert.Equal (new[] { "Unity Ads video" }, Shown ("main_menu.quits"));
		Assert.True (menu.quit.activeSelf);
		Run ("main_menu.game_band");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void MusicIsKeptAcrossLoadsOnceAndRemovedAtSceneFour () {
		Launch ();
		var kept = Live<music> ();
		Run ("load 2");
		// Building the scene again checks that the kept music is not doubled.
		Menu.Build (Menu.Options ());
		Assert.Same (kept, Live<music> ());
		Assert.Single (Engine.Objects, o => o.name == "music");
		Run ("load 4");
		Assert.Null (Live<music> ());
	}
}

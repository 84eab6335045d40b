/*
 * Tests GraphicsSetings and Remove_ads on a launched menu: the first-run graphics panel, the
 * quality recommendation picked from device memory, the quality and sound buttons with their green
 * and white colours, and the paths between the remove-ads, ad-cash and money panels, checking the
 * PlayerPrefs Cash, Points, AdsRemove, First Run and wet along the way.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : MenuTest {
	/// <summary>
	/// Low, medium and high buttons of both rows, in the order Chosen colours them.
	/// </summary>
	GameObject[] Buttons (GraphicsSetings g) => new[] { g.LButton, g.MButton, g.HButton, g.LButton2, g.MButton2, g.HButton2 };
	/// <summary>
	/// Green where the button index matches within each row of three: button 1 gives white, green,
	/// white, white, green, white.
	/// </summary>
	static Color[] Chosen (int button) => Enumerable.Range (0, 6).Select (i => i % 3 == button ? Color.green : Color.white).ToArray ();

	[Fact]
	public void GraphicsPanelShowsUntilConfirmedAndStartResetsWet () {
		Launch ();
		var g = Live<GraphicsSetings> ();
		Assert.True (g.graphic_panal.activeSelf);
		Run ("GraphicsSetings.LowQuality", "GraphicsSetings.ok_g");
		Assert.Equal (new[] { false, true }, Active (g.graphic_panal, g.msg_box));
		// ok_g saves First Run as 1, which is why the next launch keeps the panel hidden.
		Assert.Equal (1, PlayerPrefs.GetInt ("First Run"));
		Run ("GraphicsSetings.ok_msg");
		Assert.False (g.msg_box.activeSelf);
		Launch ();
		Assert.False (Live<GraphicsSetings> ().graphic_panal.activeSelf);
		// LowQuality set wet to 1 before the relaunch, so 0 here shows the launch resets it.
		Assert.Equal (0, PlayerPrefs.GetInt ("wet"));
	}

	// Either memory figure alone can pick Low, then Medium; High needs neither.
	[Theory]
	[InlineData (300, 4096, "Low Quality ", 0)]
	[InlineData (4096, 1024, "Low Quality ", 0)]
	[InlineData (600, 4096, "Medium Quality", 1)]
	[InlineData (4096, 2048, "Medium Quality", 1)]
	[InlineData (601, 2049, " High Quality", 2)]
	public void DeviceMemoryPicksTheRecommendation (int graphics, int system, string text, int button) {
		// The rows pin the edges: 300 graphics or 1024 system still gives Low, 600 or 2048 gives
		// Medium, and 601 with 2049 gives High.
		Launch ("--graphics-memory", graphics.ToString (), "--system-memory", system.ToString ());
		var g = Live<GraphicsSetings> ();
		Assert.Equal (new[] { text, text }, new[] { g.RecomendedSettings.text, g.RecomendedSettings_2.text });
		Assert.Equal (Chosen (button), Buttons (g).Select (Colour));
	}

	[Fact]
	public void QualityChoiceSetsLevelColoursAndWet () {
		Launch ();
		var g = Live<GraphicsSetings> ();
		foreach (var (choice, level, button, wet) in new[] { ("HighQuality", 5, 2, 0), ("MedQuality", 3, 1, 0), ("LowQuality", 0, 0, 1) }) {
			// wet is first set to the opposite of the expected value, so the check proves the
			// choice writes it; the three choices give levels 5, 3 and 0.
			Run ("pref wet " + (1 - wet), "GraphicsSetings." + choice);
			Assert.Equal (level, QualitySettings.GetQualityLevel ());
			Assert.Equal (Chosen (button), Buttons (g).Select (Colour));
			Assert.Equal (wet, PlayerPrefs.GetInt ("wet"));
		}
		Assert.True (g.click.isPlaying);
	}

	[Fact]
	public void SoundToggleSetsListenerVolume () {
		Launch ();
		var g = Live<GraphicsSetings> ();
		Run ("GraphicsSetings.Sound_Off");
		Assert.Equal (new[] { Color.white, Color.green }, new[] { Colour (g.onn), Colour (g.off) });
		Assert.Equal (0, AudioListener.volume);
		Assert.True (g.click.isPlaying);
		Run ("GraphicsSetings.Sound_On");
		Assert.Equal (new[] { Color.green, Color.white }, new[] { Colour (g.onn), Colour (g.off) });
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void SettingsOkShowsTheMenu () {
		Launch ();
		var g = Live<GraphicsSetings> ();
		g.menu.SetActive (false);
		Run ("main_menu.on_setting", "GraphicsSetings.ok");
		Assert.Equal (new[] { false, true }, Active (g.setting, g.menu));
	}

	[Fact]
	public void AdCashPanelsReturnToTheMenu () {
		Launch ();
		var s = Live<Remove_ads> ();
		var menu = new[] { s.Ad_Cash_Button, s.Remove_ads_button, s.MainMenue_panal };
		Run ("Remove_ads.Ad_CASH_FUNCTION");
		Assert.Equal (new[] { false, false, true }, Active (s.Ad_Cash_Button, s.Remove_ads_button, s.Ad_cash_panal));
		Run ("Remove_ads.Close_ADCash_panal");
		Assert.Equal (new[] { true, true, true, false }, Active (menu.Append (s.Ad_cash_panal).ToArray ()));
		// Watch_Video logs no shown ad here, even after a wait, and leaves the panels as closing
		// did.
		Assert.Empty (Shown ("wait 1", "Remove_ads.Ad_CASH_FUNCTION", "Remove_ads.Watch_Video"));
		Assert.Equal (new[] { true, true, true, false }, Active (menu.Append (s.Ad_cash_panal).ToArray ()));
		Run ("Remove_ads.Ad_CASH_FUNCTION", "Remove_ads.Buy_with_real_money");
		Assert.Equal (new[] { false, true }, Active (s.Ad_cash_panal, s.buy_with_real_money_panal));
		Run ("Remove_ads.Close_Realmoney");
		Assert.Equal (new[] { true, true, true, false }, Active (menu.Append (s.buy_with_real_money_panal).ToArray ()));
	}

	[Fact]
	public void YesWithEightCashRemovesAdsAndShowsItForOneAndAHalfSeconds () {
		Launch ();
		var s = Live<Remove_ads> ();
		Run ("pref Cash 10", "Remove_ads.Remove_ads_function");
		Assert.Equal (new[] { false, false, true }, Active (s.Ad_Cash_Button, s.Remove_ads_button, s.Remove_ads_panal));
		s.MainMenue_panal.SetActive (false);
		// Ten cash less eight leaves 2; at 1.4 seconds the removed panel is still up.
		Run ("Remove_ads.Yes", "wait 1.4");
		Assert.Equal (new[] { 2, 1 }, new[] { PlayerPrefs.GetInt ("Cash"), PlayerPrefs.GetInt ("AdsRemove") });
		Assert.Equal (new[] { true, true, false, true, false }, Active (s.Ad_Cash_Button, s.Remove_ads_button, s.Remove_ads_panal, s.ads_removed_panal, s.MainMenue_panal));
		Run ("wait 0.1");
		// The extra 0.1 reaches 1.5 seconds; the stub's small tolerance on due times lets the
		// float sum count as due.
		Assert.Equal (new[] { false, true }, Active (s.ads_removed_panal, s.MainMenue_panal));
	}

	[Fact]
	public void YesWithTooLittleCashAndUnder1500PointsSaysNotEnough () {
		Launch ();
		var s = Live<Remove_ads> ();
		// Seven cash is below eight and 1499 below 1500, so the not-enough panel opens and cash
		// stays.
		Run ("pref Cash 7", "pref Points 1499", "Remove_ads.Remove_ads_function", "Remove_ads.Yes");
		Assert.Equal (new[] { false, true }, Active (s.Remove_ads_panal, s.Not_enough_cash_panal));
		Assert.Equal (7, PlayerPrefs.GetInt ("Cash"));
		Run ("Remove_ads.Close_Not_Enough_CAsh");
		Assert.Equal (new[] { true, true, true, false }, Active (s.Ad_Cash_Button, s.Remove_ads_button, s.MainMenue_panal, s.Not_enough_cash_panal));
	}

	[Fact]
	public void YesWithTooLittleCashAnd1500PointsChangesNothingAndNoReturns () {
		Launch ();
		var s = Live<Remove_ads> ();
		Run ("pref Cash 7", "pref Points 1500", "Remove_ads.Remove_ads_function", "Remove_ads.Yes");
		// With 1500 points the remove-ads panel stays open and no AdsRemove key is written.
		Assert.Equal (new[] { true, false, false }, Active (s.Remove_ads_panal, s.Not_enough_cash_panal, s.ads_removed_panal));
		Assert.False (PlayerPrefs.HasKey ("AdsRemove"));
		Run ("Remove_ads.No");
		Assert.Equal (new[] { true, true, true, false }, Active (s.Ad_Cash_Button, s.Remove_ads_button, s.MainMenue_panal, s.Remove_ads_panal));
	}
}

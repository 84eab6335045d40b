/*
 * Sets up the main menu. It takes the two music sources from SoundManager.instance, starts the
 * menu music, shows the banner ad and restores music and sound volumes from preferences, using 1
 * for both on first run. The sliders mirror those volumes: SetMusic and SetSound apply slider
 * changes at once, and ok saves them. Escape or quits calls AdsManager.Instance.Levelquit and
 * shows the quit panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class main_menu : MonoBehaviour {
	public static bool levels;
	public GameObject setting;
	public GameObject main;



	public GameObject quit;

	public AudioSource bgMusicMenu;
	public AudioSource bgMusicGameplay;
	public AudioSource click;
	public Slider musicSlider;
	public Slider soundSlider;

	void Start () {

		// Replaces any sources assigned in the inspector, so SoundManager.instance must exist
		// before this Start runs.
		bgMusicMenu = SoundManager.instance.bgMusicMenu;
		bgMusicGameplay = SoundManager.instance.bgMusicGameplay;
		bgMusicMenu.Play ();
		setting.SetActive (false);
		main.SetActive (true);

		AdsManager.Instance.showBanner ();



		// Only "Music Lvl" is checked. If it exists but "Sound Lvl" does not, GetFloat returns 0
		// and sound starts muted.
		if (!PlayerPrefs.HasKey ("Music Lvl")) {
			bgMusicMenu.volume = 1;
			bgMusicGameplay.volume = 1;
			AudioListener.volume = 1;
			PlayerPrefs.SetFloat ("Sound Lvl", 1);
			PlayerPrefs.SetFloat ("Music Lvl", 1);
			musicSlider.value = bgMusicMenu.volume;
			soundSlider.value = AudioListener.volume;
		} else {
			bgMusicMenu.volume = PlayerPrefs.GetFloat ("Music Lvl");
			bgMusicGameplay.volume = PlayerPrefs.GetFloat ("Music Lvl");
			AudioListener.volume = PlayerPrefs.GetFloat ("Sound Lvl");
			musicSlider.value = bgMusicMenu.volume;
			soundSlider.value = AudioListener.volume;
		}
    }



	
	// Update is called once per frame
	public void Update () {

		// GetKeyDown is true only on the frame the key goes down, so holding it runs these calls
		// once.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AdsManager.Instance.Levelquit();
			quit.SetActive (true);
		}
	}
	public void on_setting(){
		
		setting.SetActive (true);
		
	}
	public void on_ply(){

		// The play and car buttons both load build index 2.
		Application.LoadLevel (2);
	}
	public void on_car(){
		Application.LoadLevel (2);
	}
	public void RateUs(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");

	}
	public void MoreGames(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void privacy(){
		Application.OpenURL ("");
	}
	public void ok(){
		setting.SetActive (false);
		// Slider volumes are saved only here. Closing settings any other way keeps them for this
		// session but not in preferences.
		PlayerPrefs.SetFloat ("Sound Lvl", soundSlider.value);
		PlayerPrefs.SetFloat ("Music Lvl", musicSlider.value);
	}
	public void game_band(){
		Application.Quit ();
	}
	public void wapes(){
		main.SetActive (true);
		quit.SetActive (false);
	}
	public void quits(){
		AdsManager.Instance.Levelquit();
		quit.SetActive (true);
	}
	public void SetMusic(float musicLevel) {
		bgMusicMenu.volume = musicLevel;
		bgMusicGameplay.volume = musicLevel;
	}
	public void SetSound(float soundLevel) {
		AudioListener.volume = soundLevel;
	}
}

/*
 * Picks a recommended graphics tier from the device's memory. It shows that tier in two labels and
 * highlights the matching button in two mirrored rows of buttons. Button handlers then switch
 * Unity's quality level, turn global audio on or off and close panels. Each quality handler
 * recolours all six buttons so that one button per row is green, and also writes the "wet"
 * preference. The graphics panel appears on launch only until ok_g stores "First Run" as 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GraphicsSetings : MonoBehaviour {



	public Text RecomendedSettings;
	public Text RecomendedSettings_2;

	public GameObject menu;
	public GameObject setting;
	public GameObject graphic_panal;
	public GameObject msg_box;
	public GameObject LButton; 
	public GameObject MButton; 
	public GameObject HButton; 

	public GameObject LButton2; 
	public GameObject MButton2; 
	public GameObject HButton2; 

	public GameObject onn;
	public GameObject off;

	public AudioSource click;
	// Use this for initialization
	void Start () {
		// Resets "wet" to 0 on each Start, so the 1 written by LowQuality lasts only until this
		// component starts again.
		PlayerPrefs.SetInt ("wet", 0);
		if (PlayerPrefs.GetInt ("First Run") == 1) {
			graphic_panal.SetActive (false);
		}


		// Tiers are tested from low to high, and each test ORs the two memory sizes (in
		// megabytes), so the weaker reading decides. For example, 512 MB of graphics memory with
		// 4096 MB of system memory fails the low test and passes the medium one. If no test
		// passes, no label or button changes.
		if ((SystemInfo.graphicsMemorySize >= 0 && SystemInfo.graphicsMemorySize <= 300) || (SystemInfo.systemMemorySize >= 0 && SystemInfo.systemMemorySize <= 1024)) {
			RecomendedSettings.text = "Low Quality "; 
			RecomendedSettings_2.text = "Low Quality "; 



			LButton.GetComponent<Image> ().color = Color.green;
			LButton2.GetComponent<Image> ().color = Color.green;


		} else if ((SystemInfo.graphicsMemorySize > 300 && SystemInfo.graphicsMemorySize <= 600 )|| (SystemInfo.systemMemorySize > 1024 && SystemInfo.systemMemorySize <= 2048)){
			RecomendedSettings.text = "Medium Quality";
			RecomendedSettings_2.text = "Medium Quality";


			MButton.GetComponent<Image> ().color = Color.green;
			MButton2.GetComponent<Image> ().color = Color.green;
		}else if(SystemInfo.graphicsMemorySize > 600 || SystemInfo.systemMemorySize > 2048){
			RecomendedSettings.text= " High Quality";
			RecomendedSettings_2.text= " High Quality";


			HButton.GetComponent<Image> ().color = Color.green;
			HButton2.GetComponent<Image> ().color = Color.green;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LowQuality(){

		PlayerPrefs.SetInt ("wet", 1);

		click.Play ();
		// Indices 0, 3 and 5 are positions in the project's list of quality levels, paired with
		// the low, medium and high buttons.
		QualitySettings.SetQualityLevel (0);

		LButton.GetComponent<Image> ().color = Color.green;
		MButton.GetComponent<Image> ().color = Color.white;
		HButton.GetComponent<Image> ().color = Color.white;

		LButton2.GetComponent<Image> ().color = Color.green;
		MButton2.GetComponent<Image> ().color = Color.white;
		HButton2.GetComponent<Image> ().color = Color.white;

	}
	public void MedQuality(){
		PlayerPrefs.SetInt ("wet", 0);


		click.Play ();
		QualitySettings.SetQualityLevel (3);

		LButton.GetComponent<Image> ().color = Color.white;
		MButton.GetComponent<Image> ().color = Color.green;
		HButton.GetComponent<Image> ().color = Color.white;

		LButton2.GetComponent<Image> ().color = Color.white;
		MButton2.GetComponent<Image> ().color = Color.green;
		HButton2.GetComponent<Image> ().color = Color.white;
	}
	public void HighQuality(){
		PlayerPrefs.SetInt ("wet", 0);

		click.Play ();
		QualitySettings.SetQualityLevel (5);

		LButton.GetComponent<Image> ().color = Color.white;
		MButton.GetComponent<Image> ().color = Color.white;
		HButton.GetComponent<Image> ().color = Color.green;

		LButton2.GetComponent<Image> ().color = Color.white;
		MButton2.GetComponent<Image> ().color = Color.white;
		HButton2.GetComponent<Image> ().color = Color.green;
	}

	public void Sound_On(){
	
		onn.GetComponent<Image> ().color = Color.green;
		off.GetComponent<Image> ().color = Color.white;

		click.Play ();
		// AudioListener.volume scales all audio at once: 1 restores full volume here, and
		// Sound_Off sets it to 0 to mute everything.
		AudioListener.volume = 1;
	}

	public void Sound_Off(){
		off.GetComponent<Image> ().color = Color.green;
		onn.GetComponent<Image> ().color = Color.white;

		click.Play ();
		AudioListener.volume = 0;
	}
	public void ok(){
		setting.SetActive (false);
		menu.SetActive (true);
	}
	public void ok_g(){
		graphic_panal.SetActive (false);
		msg_box.SetActive (true);
		// Once this is set, Start hides graphic_panal on every later launch.
		PlayerPrefs.SetInt ("First Run", 1);

	}
	public void ok_msg(){
		
		msg_box.SetActive (false);
	}
}

/*
 * Keeps the menu and gameplay music sources, with instance set to whichever one woke last.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager instance;
	public AudioSource bgMusicMenu;
	public AudioSource bgMusicGameplay;

	void Awake () {
		instance = this;
	}
}

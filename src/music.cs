using UnityEngine;

public class music : MonoBehaviour {
	private static music musicIns;
	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
		// The music object is removed once a scene at build index 4 or higher loads.
		if (Application.loadedLevel >= 4 ) {
			Destroy (gameObject);
		}
	}
	void Awake(){
		DontDestroyOnLoad (gameObject);
		// Only the first instance is kept across scene loads. Any later copy destroys itself.
		if (musicIns == null) {
			musicIns = this;
		} else {
			DestroyObject (gameObject);
		}
	}
}

using UnityEngine;

public class BackgroundSound : MonoBehaviour {

	// Use this for initialization
	private AudioSource SoundPlayer;

	void Start () {
		
		
		SoundPlayer = GetComponent<AudioSource> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Background music plays at half the sound setting: 0.8 gives 0.4.
		SoundPlayer.volume = GlobalVars.SoundVolume/2f;
		
	}
}

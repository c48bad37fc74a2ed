/*
 * Visible only while Menu.soundState is false; clicking sets it true and swaps visibility with
 * sound_on.
 */
using UnityEngine;

public class BtnSoundOff : MonoBehaviour {
	public GameObject sound_on;
	// Use this for initialization
	void Start () {

		if(Menu.soundState)
			gameObject.SetActive(false);
	}
	
	void OnClick () {
		sound_on.SetActive(true);
		gameObject.SetActive(false);
		Menu.soundState = true;
	}
}

/*
 * Visible only while Menu.soundState is true; clicking sets it false and swaps visibility with
 * sound_off.
 */
using UnityEngine;

public class BtnSoundOn : MonoBehaviour {
	public GameObject sound_off;
	// Use this for initialization
	void Start () {
		if(!Menu.soundState)
			gameObject.SetActive(false);
	}
	
	void OnClick () {
		sound_off.SetActive(true);
		gameObject.SetActive(false);
		Menu.soundState = false;
	}
}

/*
 * On click, opens another app's store listing by its market URL.
 */
using UnityEngine;

public class BtnAd : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		
		string url = "market://details?id=com.example.nightparking";
		Application.OpenURL(url);
	}
}

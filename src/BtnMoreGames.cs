/*
 * On click, opens a developer's page on the Google Play store.
 */
using UnityEngine;

public class BtnMoreGames : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		
		string url = "https://play.google.com/store/apps/developer?id=Example%20Developer";
		Application.OpenURL(url);
	}
}

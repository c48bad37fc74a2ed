/*
 * On click, opens a fixed Facebook page through Unity's URL handler.
 */
using UnityEngine;

public class BgnFacebook : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		string url = "https://www.facebook.com/pages/ExampleGames/000000000000000?ref=hl";
		Application.OpenURL(url);
	}
}

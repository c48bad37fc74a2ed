/*
 * Opens a store page through the platform's URL handler when OnClick runs.
 */
using UnityEngine;

public class GoStoreNewGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	
	void OnClick(){
	string url="market://details?id=com.example.nightparking";
		Application.OpenURL(url);
	}
	
}

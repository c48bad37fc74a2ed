/*
 * On click, opens an app's store listing through a market URL.
 */
using UnityEngine;

public class BtnRate : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		
		string url = "market://details?id=com.example.parkingcar";
		Application.OpenURL(url);
	}
}

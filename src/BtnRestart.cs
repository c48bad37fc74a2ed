/*
 * On click, removes the top ad banner and reloads the current scene by name.
 */
using UnityEngine;

public class BtnRestart : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {

		StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
		Application.LoadLevel(Application.loadedLevelName);
	}
}

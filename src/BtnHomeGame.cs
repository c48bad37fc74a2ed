/*
 * On click, removes the top ad banner, then loads scene index 0.
 */
using UnityEngine;

public class BtnHomeGame : MonoBehaviour {
	
	// Use this for initialization
	void Start (){
	}
	
	void OnClick () {


		StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
		Application.LoadLevel(0);
	}
}

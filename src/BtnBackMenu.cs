using UnityEngine;

public class BtnBackMenu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		
		// Build index 0 is the first scene in the build settings.
		Application.LoadLevel(0);
	}
}

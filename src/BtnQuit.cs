using UnityEngine;

public class BtnQuit : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {
		
		// Application.Quit has no effect while running inside the editor.
		Application.Quit();
		
	}
}

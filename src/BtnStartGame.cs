using UnityEngine;

public class BtnStartGame : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {

		// Loads by build index. BtnStartGameP4 uses index 6 instead.
		Application.LoadLevel(5);

	}
}

using UnityEngine;

public class BtnOldLevelW : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		// Loads the scene at build index 3, a different target from BtnOldLevel.
		Application.LoadLevel(3);
	}
}

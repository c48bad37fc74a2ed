using UnityEngine;

public class BtnOldLevel : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		// Loads by build index, so reordering the build settings changes the target.
		Application.LoadLevel(1);
	}
}

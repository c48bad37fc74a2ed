using UnityEngine;

public class BtnStartGameP4 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {

		// Build index 6. Reordering the build settings changes which scene opens.
		Application.LoadLevel(6);

	}
}

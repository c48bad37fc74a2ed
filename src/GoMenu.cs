/*
 * Loads the first scene for as long as Escape is held.
 */
using UnityEngine;

public class GoMenu : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
		
		if(Input.GetKey(KeyCode.Escape)){
			Application.LoadLevel(0);
		}
		
	}
}

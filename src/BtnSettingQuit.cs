/*
 * Hides the settings panel and clears BtnSettings.state, so that toggle reopens the panel next
 * click.
 */
using UnityEngine;

public class BtnSettingQuit : MonoBehaviour {
	
	public GameObject settings;
	
	void Start () {
		
	}
	
	void OnClick () {
		 
		settings.gameObject.SetActive(false);
		BtnSettings.state = false;
	}
}

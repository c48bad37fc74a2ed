/*
 * Toggles the settings panel, tracking open or closed in a static flag that also BtnSettingQuit
 * clears.
 */
using UnityEngine;

public class BtnSettings : MonoBehaviour {
	
	public GameObject settings;
	public static bool state = false;
	
	// Use this for initialization
	void Start () {
		// Reset on each start, since a static value outlives scene loads.
		state = false;
	}
	
	void OnClick () {
		if(!state){
			settings.gameObject.SetActive(true);
			state = true;
		}
		
		else{
			settings.SetActive(false);
			state = false;
		}
	}
}

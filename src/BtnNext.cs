using UnityEngine;

public class BtnNext : MonoBehaviour {
	
	public int level_pack_number = 0; 

	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {

		StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
		// Static flags are cleared before loading so the next level starts fresh.
		GameControlsNew.end_game_state=false;
		GameControlsNew.complete_game=false;
		if(level_pack_number == 3){
			// The name is taken from the counter after its step. current_level 5 loads "Level 6" and
			// becomes 6. The counter stops at 60 here, and at 90 for pack 4, so the last level plays again.
			if(GameControlsNew.current_level != 60){
		       GameControlsNew.current_level++;
		    }
			MadLevelManager.MadLevel.currentLevelName = "Level " + GameControlsNew.current_level;
			Application.LoadLevel(7);
		}
		
		if(level_pack_number == 4){
			if(GameControlsNew.current_level != 90){
		       GameControlsNew.current_level++;
		    }
			MadLevelManager.MadLevel.currentLevelName = "LevelP4 " + GameControlsNew.current_level;
			Application.LoadLevel(8);
		}
		
	}
}

/*
 * Shows the end-of-level screen once GameControlsNew.end_game_state is set. It grades the finish
 * by Damages.left_time into one to three stars, saves them and the completed mark to the level
 * profile once, and then shows next_game instead of end_game_text. Start clears both shared flags,
 * so it must run before the end state is raised.
 */
using UnityEngine;
using MadLevelManager;
public class EndGame : MonoBehaviour {



	/// <summary>
	/// Set once the stars are saved, so the saves run in one pass only and next_game is shown
	/// instead of end_game_text.
	/// </summary>
	private bool state_next;

	//finish back ground
	public GameObject end_game_bg;

	public GameObject next_game;
	public GameObject end_game_text;

	public GameObject star_1;
	public GameObject star_2;
	public GameObject star_3;

	/// <summary>
	/// Makes the banner and ad show once per scene rather than on every OnGUI call.
	/// </summary>
	private bool reklamContEs;

	//counts the end screens that showed an ad
	private static int reklamCountNew = 1;

	void Start () {
		StartApp.StartAppWrapper.loadAd ();
		reklamContEs = false;
		GameControlsNew.end_game_state = false;
		GameControlsNew.complete_game = false;
	}

	void Update () {

	}

	
	void OnGUI () {

		if (GameControlsNew.end_game_state && !reklamContEs) {
			StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.TOP);
			StartApp.StartAppWrapper.showAd();
			if(reklamCountNew > 1){
				// Keeps the count cycling between 2 and 1: from 2 it drops to 0, then the
				// increment brings it to 1.
				reklamCountNew = 0;
			}
			reklamCountNew++;
			reklamContEs = true;
		}
		

		GUI.depth = 1;
		if (GameControlsNew.end_game_state) {
			end_game_bg.SetActive(true);
			// One star for each threshold passed: 7 seconds left passes 0 and 5, giving two stars.
			int gettingStar = 0;
			if(Damages.left_time > 0){
				gettingStar ++;
			}
			if(Damages.left_time > 5){
				gettingStar ++;
			}
			if(Damages.left_time > 10){
				gettingStar ++;
			}

			if (GameControlsNew.complete_game && gettingStar == 1) {
				star_1.SetActive(true);
				if(!state_next){
					EarnStar("star_1");

					//level completed mark
					MarkLevelCompleted();

					state_next = true;
				}
			}
			if (GameControlsNew.complete_game && gettingStar == 2) {
				star_2.SetActive(true);
				if(!state_next){
					// The lower star flags are saved too, even though only the highest star object
					// is shown.
					EarnStar("star_1");
					EarnStar("star_2");

					//level completed mark
					MarkLevelCompleted();
					
					state_next = true;
				}
			}
			if (GameControlsNew.complete_game && gettingStar == 3) {
				star_3.SetActive(true);
				if(!state_next){
					EarnStar("star_1");
					EarnStar("star_2");
					EarnStar("star_3");
					
					//level completed mark
					MarkLevelCompleted();
					
					state_next = true;
				}
			}

			if(!state_next){
				end_game_text.SetActive(true);
			}
			if(state_next){
				next_game.SetActive(true);
			}

		}
	}

	private void EarnStar (string name) {
		MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, name, true);
	}

	private void MarkLevelCompleted () {
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
	}
}

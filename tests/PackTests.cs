/*
 * Tests packs 3 and 4 from level start to end screen. LevelControlNew finds the level's text from
 * MadLevel.currentLevelName and lays it out. GameControlsNew runs the round and its pause menu.
 * Damages times the round and reacts to crashes and the finish trigger. EndGame, Rate and the end
 * buttons act once GameControlsNew.end_game_state is set. The components share static flags
 * (end_game_state, complete_game, current_level, Damages.left_time and finish_trig), and progress
 * goes to PlayerPrefs keys "<level name>/star_N" and "/completed". A pack's level scene is its
 * number + 4, and its level select is its number + 2.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

/// <summary>
/// Packs 3 and 4 (scenes 7 and 8): layout, round, end screen, next level and progress. Mad Level
/// Manager's level select (scenes 5 and 6) is the host's part: it names the chosen level.
/// </summary>
public class PackTests
{
	/// <summary>
	/// The same text as the classic layout, which here comes out mirrored across x.
	/// </summary>
	const string Layout = "5,10:20,20:0,90-3:4:45-::-7:8:0-1:2:180-30:40:90";

	public PackTests ()
	{
		Scene.New ();
	}

	/// <summary>
	/// A pack's level scene, as chosen in its level select.
	/// </summary>
	static GameControlsNew Level (int pack, string levelName)
	{
		// The number after the space names the level, so "Level 2" sets current_level 2.
		MadLevel.currentLevelName = levelName;
		Application.loadedLevel = pack + 4;
		// The car starts inactive; start-up turns on cars[0], as the completion test checks.
		GameObject car = Scene.Car ("Car 1");
		car.SetActive (false);
		Damages damages = Host.Art (car.AddComponent<Damages> ());
		// Damages plays the crash through this object, and the pause menu mutes both sources.
		damages.crash_sound = Scene.Add<AudioSource> ("Audio_Crash_Sound").gameObject;
		Scene.Add<AudioSource> ("Audio_Car_Sound");
		GameObject park = new GameObject ("Park");
		park.transform.position = new Vector3 (-30, 0.1f, 40);

		LevelControlNew layout = Scene.Add<LevelControlNew> ("LevelControlNew");
		layout.level_pack_number = pack;
		// Pack 3 reads level, which is 60 long, and pack 4 reads level_pack_4, which is 90 long.
		// The number in the name picks the entry, so "Level 2" uses index 1.
		layout.level = new string[60];
		layout.level_pack_4 = new string[90];
		(pack == 3 ? layout.level : layout.level_pack_4)[int.Parse (levelName.Split (' ')[1]) - 1] = Layout;
		layout.barriar = Scene.Prefab ("barriar");
		layout.item1 = Scene.Prefab ("item1", 0.5f);
		layout.item2 = Scene.Prefab ("item2");
		layout.item3 = Scene.Prefab ("item3");
		layout.finish = park;

		GameControlsNew round = Scene.Add<GameControlsNew> ("GameControlsNew");
		round.game_mode = pack;
		round.cars = new[] { car };
		round.park = park;
		// Nonzero sizes give the pause buttons a drawn rect to press.
		round.btn_width = round.btn_height = 50;
		// This one frame runs the start-up that reads the name, lays the level out and turns the
		// car on.
		Host.Frame ();
		return round;
	}

	/// <summary>
	/// Every x is negated: the barriers move to -5 and -10, and the second one's 90 becomes 270.
	/// item1 keeps 45, while the car's 180 becomes 90 at height 0. The park stays at (-30, 0.1,
	/// 40), turned 90.
	/// </summary>
	static void AssertLaidOutMirrored ()
	{
		var barriers = Scene.All ("Barriar");
		Assert.Equal (2, barriers.Count);
		Assert.Equal (new Vector3 (-5, 0, 20), barriers[0].transform.position);
		Scene.AssertNear (0, barriers[0].transform.eulerAngles.y);
		Assert.Equal (new Vector3 (-10, 0, 20), barriers[1].transform.position);
		Scene.AssertNear (270, barriers[1].transform.eulerAngles.y);
		GameObject item1 = Assert.Single (Scene.All ("item1(Clone)"));
		Assert.Equal (new Vector3 (-3, 0.5f, 4), item1.transform.position);
		Scene.AssertNear (45, item1.transform.eulerAngles.y);
		Assert.Equal (new Vector3 (-7, 0, 8), Assert.Single (Scene.All ("item3(Clone)")).transform.position);
		Transform car = GameObject.Find ("Car").transform, finish = GameObject.Find ("Park").transform;
		Assert.Equal (new Vector3 (-1, 0, 2), car.position);
		Scene.AssertNear (90, car.eulerAngles.y);
		Assert.Equal (new Vector3 (-30, 0.1f, 40), finish.position);
		Scene.AssertNear (90, finish.eulerAngles.y);
	}

	[Fact]
	public void LevelChosenInPack3IsLaidOutFromItsText ()
	{
		Level (3, "Level 2");
		Assert.Equal (2, GameControlsNew.current_level);
		AssertLaidOutMirrored ();
	}

	[Fact]
	public void LevelChosenInPack4IsLaidOutFromItsOwnTexts ()
	{
		Level (4, "LevelP4 2");
		AssertLaidOutMirrored ();
	}

	[Fact]
	public void StoppedNearTheParkAfterTheFinishTriggerTheRoundIsComplete ()
	{
		GameControlsNew round = Level (3, "Level 2");
		GameObject car = GameObject.Find ("Car");
		Assert.Same (round.cars[0], car);
		Assert.True (car.activeSelf);

		// 3 off the park in x and 2 in z, but without the finish trigger the round goes on.
		car.transform.position = new Vector3 (-27, 0, 38);
		Host.Frame ();
		Assert.False (GameControlsNew.end_game_state);

		// The trigger sets finish_trig. A speed of 1 is still too fast, and 0.5 is slow enough to
		// complete.
		car.SendMessage ("OnTriggerEnter", Scene.Add<Collider> ("finish_trigger"));
		Assert.True (Damages.finish_trig);
		car.rigidbody.velocity = new Vector3 (0, 0, 1);
		Host.Frame ();
		Assert.False (GameControlsNew.end_game_state);

		car.rigidbody.velocity = new Vector3 (0, 0, 0.5f);
		Host.Frame ();
		Assert.True (GameControlsNew.end_game_state);
		Assert.True (GameControlsNew.complete_game);
	}

	[Fact]
	public void PauseMenuPausesReplaysLeavesAndMutes ()
	{
		GameControlsNew round = Level (3, "Level 2");
		Scene.Press (round.btn_sr);
		// Pausing slows time to 0.0001 rather than 0.
		Assert.Equal (0.0001f, Time.timeScale);
		foreach (GUIStyle button in new[] { round.btn_replay, round.btn_levels, round.btn_home, round.btn_sound })
			Assert.NotNull (Scene.Drawn (button));

		// Sound off zeroes both the crash source and the engine source.
		Scene.Press (round.btn_sound);
		Assert.False (Menu.soundState);
		Assert.Equal (0, GameObject.Find ("Audio_Crash_Sound").audio.volume);
		Assert.Equal (0, GameObject.Find ("Audio_Car_Sound").audio.volume);
		// As CarSound leaves the listener in a level begun with sound off.
		AudioListener.volume = 0;
		Scene.Press (round.btn_sound);
		Assert.True (Menu.soundState);
		Assert.Equal (1, GameObject.Find ("Audio_Car_Sound").audio.volume);
		Assert.Equal (1, AudioListener.volume);

		// Pressing again resumes at normal speed and hides the pause buttons.
		Scene.Press (round.btn_sr);
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Scene.Drawn (round.btn_replay));

		Scene.Press (round.btn_sr);
		Application.loadedLevelName = "Pack3";
		// Replay reloads the scene by its name, resets time to 1 and removes the GameControlsNew
		// object.
		Scene.Press (round.btn_replay);
		Assert.Equal ("Pack3", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
		Assert.Null (GameObject.Find ("GameControlsNew"));
	}

	[Fact]
	public void PauseMenuAndEscapeLeaveForThePacksGridOrHome ()
	{
		foreach (int pack in new[] { 3, 4 }) {
			GameControlsNew round = Level (pack, pack == 3 ? "Level 2" : "LevelP4 2");
			Scene.Press (round.btn_sr);
			Scene.Press (round.btn_levels);
			// The levels button returns to the pack's level select, 5 or 6, and undoes the pause.
			Assert.Equal (pack + 2, Application.loadedLevel);
			Assert.Equal (1, Time.timeScale);

			// Escape leaves a paused round as the levels button does.
			Scene.Press (Level (pack, pack == 3 ? "Level 2" : "LevelP4 2").btn_sr);
			Host.keys.Add (KeyCode.Escape);
			Host.Frame ();
			Assert.Equal (pack + 2, Application.loadedLevel);
			Assert.Equal (1, Time.timeScale);
			// The key is cleared so Escape is not still held when the next pack's level starts.
			Host.keys.Clear ();
		}

		GameControlsNew home = Level (3, "Level 2");
		Scene.Press (home.btn_sr);
		Scene.Press (home.btn_home);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void DamagesCountsDownTheLevelsTimeAndFailsAtZero ()
	{
		Level (3, "Level 3");
		GUIStyle timer = GameObject.Find ("Car").GetComponent<Damages> ().gs_time;
		Assert.Equal ("50", Scene.Drawn (timer).text);
		Rect rect = Scene.Drawn (timer).rect;
		Assert.InRange (rect.x, 0, Screen.width - rect.width);
		// 45 frames are 0.9 s, and the display already reads 49, so the fraction is dropped.
		Scene.Frames (45);
		Assert.Equal ("49", Scene.Drawn (timer).text);
		// About 49.8 s have passed here; 20 more frames end the round as failed, and left_time
		// stops at 0.
		Scene.Frames (2445);
		Assert.False (GameControlsNew.end_game_state);

		Scene.Frames (20);
		Assert.True (GameControlsNew.end_game_state);
		Assert.False (GameControlsNew.complete_game);
		Assert.Equal (0, Damages.left_time);
	}

	[Fact]
	public void DamagesCrashOnlyOnBarriersAndPalms ()
	{
		Level (3, "Level 3");
		GameObject car = GameObject.Find ("Car");
		AudioSource crash = GameObject.Find ("Audio_Crash_Sound").audio;
		// Unlike the classic car, a "Barriar" does nothing here; "prop_barrier" and "palm1" crash.
		car.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Barriar") });
		Assert.False (GameControlsNew.end_game_state);
		Assert.False (crash.isPlaying);

		foreach (string name in new[] { "prop_barrier", "palm1" }) {
			GameControlsNew.end_game_state = false;
			// complete_game is set true first to show that the crash clears it.
			GameControlsNew.complete_game = true;
			car.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject (name) });
			Assert.True (GameControlsNew.end_game_state);
			Assert.False (GameControlsNew.complete_game);
			Assert.True (crash.isPlaying);
		}
	}

	static EndGame EndScreen ()
	{
		// Reflection fills the six panels by field name, and each starts hidden.
		EndGame end = Scene.Add<EndGame> ("EndGame");
		foreach (string panel in new[] { "end_game_bg", "next_game", "end_game_text", "star_1", "star_2", "star_3" }) {
			GameObject o = new GameObject (panel);
			o.SetActive (false);
			typeof(EndGame).GetField (panel).SetValue (end, o);
		}
		Host.Frame ();
		return end;
	}

	[Fact]
	public void EndGameSavesTheStarsEarnedOnce ()
	{
		MadLevel.currentLevelName = "Level 5";
		EndGame end = EndScreen ();
		Assert.False (end.end_game_bg.activeSelf);

		GameControlsNew.end_game_state = GameControlsNew.complete_game = true;
		// 7.3 s left earns two stars; EndGameStarsFollowTheTimeLeft shows 5 s gives one and 10.5 s
		// gives three.
		Damages.left_time = 7.3f;
		Host.Frame ();
		Assert.True (end.star_2.activeSelf);
		Assert.True (end.next_game.activeSelf);
		Assert.False (end.star_3.activeSelf);
		Assert.False (end.end_game_text.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level 5/star_1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level 5/star_2"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Level 5/star_3"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level 5/completed"));

		// After the prefs are wiped, a further frame writes nothing, so saving happens once per
		// round.
		PlayerPrefs.DeleteAll ();
		Host.Frame ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Level 5/completed"));
	}

	[Fact]
	public void EndGameStarsFollowTheTimeLeft ()
	{
		MadLevel.currentLevelName = "Level 5";
		// A fresh end screen each pass; the star_3 assert after the loop shows the three-star
		// result is saved.
		float[] timesLeft = { 5, 10.5f };
		for (int i = 0; i < 2; i++) {
			Host.Clear ();
			EndGame end = EndScreen ();
			GameControlsNew.end_game_state = GameControlsNew.complete_game = true;
			Damages.left_time = timesLeft[i];
			Host.Frame ();
			Assert.True ((i == 0 ? end.star_1 : end.star_3).activeSelf);
		}
		Assert.Equal (1, PlayerPrefs.GetInt ("Level 5/star_3"));
	}

	[Fact]
	public void EndGameAfterAFailedRoundSavesNothing ()
	{
		MadLevel.currentLevelName = "Level 5";
		EndGame end = EndScreen ();
		// With no complete_game, 20 s left earns nothing: the fail text shows and no key is
		// written.
		GameControlsNew.end_game_state = true;
		Damages.left_time = 20;
		Host.Frame ();
		Assert.True (end.end_game_text.activeSelf);
		Assert.False (end.next_game.activeSelf);
		Assert.False (end.star_3.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("Level 5/star_1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Level 5/completed"));
	}

	static Rate RatePrompt (int level)
	{
		// The first frame runs with current_level set; the prompt appears on the frame after the
		// round ends.
		Rate rate = Scene.Add<Rate> ("Rate");
		GameControlsNew.current_level = level;
		Host.Frame ();
		GameControlsNew.end_game_state = true;
		Host.Frame ();
		return rate;
	}

	[Fact]
	public void RatePromptAfterLevel3StoresTheChoice ()
	{
		Rate rate = RatePrompt (3);
		Assert.Contains (Host.drawn, d => d.texture == rate.background);
		Scene.Press (rate.gsButtonYes);
		Assert.Equal (1, PlayerPrefs.GetInt ("rate"));
		Assert.Equal ("market://details?id=com.jalnolor.policecardriver", Application.openedURL);
		Host.Frame ();
		Assert.DoesNotContain (Host.drawn, d => d.texture == rate.background);

		Host.Clear ();
		PlayerPrefs.DeleteAll ();
		rate = RatePrompt (3);
		Scene.Press (rate.gsButtonNo);
		// A default of -1 shows that "no" writes 0 rather than leaving the key unset.
		Assert.Equal (0, PlayerPrefs.GetInt ("rate", -1));
		Host.Frame ();
		Assert.DoesNotContain (Host.drawn, d => d.texture == rate.background);
	}

	[Fact]
	public void RatePromptNeverShowsOnceRatedOrOnOtherLevels ()
	{
		PlayerPrefs.SetInt ("rate", 1);
		Rate rate = RatePrompt (3);
		Assert.DoesNotContain (Host.drawn, d => d.texture == rate.background);

		Host.Clear ();
		PlayerPrefs.DeleteAll ();
		// Level 4 shows no prompt either.
		rate = RatePrompt (4);
		Assert.DoesNotContain (Host.drawn, d => d.texture == rate.background);
	}

	[Fact]
	public void NextLevelNamesTheFollowingLevelOfThePack ()
	{
		BtnNext next = Scene.Add<BtnNext> ("BtnNext");
		next.level_pack_number = 3;
		GameControlsNew.current_level = 5;
		GameControlsNew.end_game_state = GameControlsNew.complete_game = true;
		// Next clears both flags, names "Level 6" from 5, sets current_level 6 and loads scene 7;
		// pack 4 gives "LevelP4 10" and scene 8.
		next.gameObject.SendMessage ("OnClick");
		Assert.False (GameControlsNew.end_game_state);
		Assert.False (GameControlsNew.complete_game);
		Assert.Equal ("Level 6", MadLevel.currentLevelName);
		Assert.Equal (6, GameControlsNew.current_level);
		Assert.Equal (7, Application.loadedLevel);

		next = Scene.Add<BtnNext> ("BtnNext");
		next.level_pack_number = 4;
		GameControlsNew.current_level = 9;
		next.gameObject.SendMessage ("OnClick");
		Assert.Equal ("LevelP4 10", MadLevel.currentLevelName);
		Assert.Equal (8, Application.loadedLevel);

		next = Scene.Add<BtnNext> ("BtnNext");
		next.level_pack_number = 3;
		// At 60, the last of pack 3's texts, the name and current_level stay at 60.
		GameControlsNew.current_level = 60;
		next.gameObject.SendMessage ("OnClick");
		Assert.Equal ("Level 60", MadLevel.currentLevelName);
		Assert.Equal (60, GameControlsNew.current_level);
	}

	[Fact]
	public void RestartReloadsTheSceneAndHomeGoesToTheMenu ()
	{
		Application.loadedLevelName = "Pack3";
		Scene.Add<BtnRestart> ("BtnRestart").gameObject.SendMessage ("OnClick");
		Assert.Equal ("Pack3", Application.loadedLevelName);
		// Restart reloads the scene by name, removing its own object.
		Assert.Null (GameObject.Find ("BtnRestart"));

		Scene.Add<BtnHomeGame> ("BtnHomeGame").gameObject.SendMessage ("OnClick");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void ProgressSlidersShowTheShareOfStarsEarned ()
	{
		// AllCompleted counts only Type.Level entries: four levels × 3 stars = 12. Level 1's two
		// stars plus LevelP4 1's one make 3 / 12 = 0.25, and the star on "Pack 3 Menu" is not
		// counted.
		foreach (string level in new[] { "Level 1", "Level 2", "Level 3" })
			MadLevelConfiguration.levels.Add (new MadLevelConfiguration.Level { name = level, type = MadLevel.Type.Level, group = "Pack 3" });
		MadLevelConfiguration.levels.Add (new MadLevelConfiguration.Level { name = "LevelP4 1", type = MadLevel.Type.Level, group = "Pack 4" });
		MadLevelConfiguration.levels.Add (new MadLevelConfiguration.Level { name = "Pack 3 Menu", type = MadLevel.Type.Other, group = "Pack 3" });
		MadLevelProfile.SetLevelBoolean ("Level 1", "star_1", true);
		MadLevelProfile.SetLevelBoolean ("Level 1", "star_2", true);
		MadLevelProfile.SetLevelBoolean ("LevelP4 1", "star_1", true);
		MadLevelProfile.SetLevelBoolean ("Pack 3 Menu", "star_1", true);
		UISlider slider = Scene.Add<UISlider> ("Completed");
		new GameObject ("Progress").AddComponent<AllCompleted> ();
		Host.Frame ();
		Assert.Equal (0.25f, slider.value);

		Host.Clear ();
		slider = Scene.Add<UISlider> ("Completed");
		MadLevel.currentGroupName = "Pack 3";
		new GameObject ("Progress").AddComponent<CurrentCompleted> ();
		Host.Frame ();
		// CurrentCompleted counts only the current group: three Pack 3 levels give 9 stars, of
		// which 2 are earned.
		Assert.Equal (2f / 9, slider.value);
	}
}

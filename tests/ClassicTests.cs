/*
 * Tests the classic and winter level grids, the loaders that build a level from its layout text,
 * and the timed parking rounds. Each test builds a small scene, runs Host frames, and reads back
 * PlayerPrefs, drawn GUI styles and the scene load that was asked for. Progress lives in
 * PlayerPrefs. Key "Nd" holds level N's rating: 0 draws locked, 4 is open but unrated, and 1 to 3
 * are stars. Key "N" holds the level's time limit, and winter level N uses N + 40 in both keys.
 * Rounds share static flags with the car controls, so the helpers set currentLevel before adding a
 * component.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The classic and winter sets: grids (scenes 1 and 3), layouts and rounds (scenes 2 and 4).
/// </summary>
public class ClassicTests
{
	/// <summary>
	/// The text reads as six '-'-separated groups: barriers, item1, item2, item3, car, park.
	/// Barriers give comma lists of x, z and angle, so "5,10:20,20:0,90" makes two: at x 5 and x
	/// 10, both at z 20, turned 0 and 90. The other groups give one x:z:angle each, and the empty
	/// "::" places no item2.
	/// </summary>
	const string Layout = "5,10:20,20:0,90-3:4:45-::-7:8:0-1:2:180-30:40:90";

	public ClassicTests ()
	{
		Scene.New ();
	}

	static Levels Grid ()
	{
		Levels grid = Scene.Add<Levels> ("Levels");
		Host.Frame ();
		return grid;
	}

	[Fact]
	public void GridOpensLevelOneAndStartsIt ()
	{
		Levels grid = Grid ();
		// A fresh grid opens level 1 by writing 4 to "1d" and leaves level 2 at 0, which is drawn
		// locked.
		Assert.Equal (4, PlayerPrefs.GetInt ("1d"));
		Assert.Equal (0, PlayerPrefs.GetInt ("2d"));
		Host.Drawn open = Scene.Drawn (grid.gsOpen);
		// Cells are 70 wide on a 72 pitch, so the second cell starts at 42 + 72 = 114.
		Assert.Equal (new Rect (42, 87, 70, 70), open.rect);
		Assert.Equal ("1", open.text);
		Assert.Equal (new Rect (114, 87, 70, 70), Scene.Drawn (grid.gsLocked).rect);

		// (120, 100) lies inside the locked second cell (x 114..184, y 87..157), so nothing loads
		// and loadedLevel stays -1.
		Host.Tap (120, 100);
		Host.Frame ();
		Assert.Equal (-1, Application.loadedLevel);

		// A stale 9 shows that pressing the open cell writes that cell's own number.
		GameControl.currentLevel = 9;
		Scene.Press (grid.gsOpen);
		Assert.Equal (1, GameControl.currentLevel);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void GridShowsEachCellsSavedStateAndEscapeGoesHome ()
	{
		PlayerPrefs.SetInt ("1d", 3);
		PlayerPrefs.SetInt ("2d", 2);
		PlayerPrefs.SetInt ("3d", 1);
		Levels grid = Grid ();
		Assert.Equal (3, PlayerPrefs.GetInt ("1d"));
		Assert.Equal ("1", Scene.Drawn (grid.gs3Star).text);
		Assert.Equal ("2", Scene.Drawn (grid.gs2Star).text);
		Assert.Equal ("3", Scene.Drawn (grid.gs1Star).text);
		// The 37 unset cells are drawn locked; with the three rated ones that makes a grid of 40
		// levels.
		Assert.Equal (37, Host.drawn.Count (d => d.style == grid.gsLocked));

		Host.keys.Add (KeyCode.Escape);
		Host.Frame ();
		Assert.Equal (0, Application.loadedLevel);
		// The menu it opens does not take the same press, still held, as its own to quit.
		Scene.Add<Menu> ("Menu");
		Host.Frame ();
		Assert.False (Application.quitAsked);
	}

	[Fact]
	public void WinterGridWorksOnItsOwnKeys ()
	{
		// A classic rating on "2d" shows the winter grid ignores classic keys: it opens its level
		// 1 on "41d", leaves "1d" at 0 and draws no three-star cell.
		PlayerPrefs.SetInt ("2d", 3);
		LevelsWinter grid = Scene.Add<LevelsWinter> ("LevelsWinter");
		Host.Frame ();
		Assert.Equal (4, PlayerPrefs.GetInt ("41d"));
		Assert.Equal (0, PlayerPrefs.GetInt ("1d"));
		Assert.Null (Scene.Drawn (grid.gs3Star));

		Scene.Press (grid.gsOpen);
		Assert.Equal (1, GameControlWinter.currentLevel);
		Assert.Equal (4, Application.loadedLevel);
	}

	/// <summary>
	/// The objects that a level's layout moves and copies, as its scene holds them.
	/// </summary>
	static T LevelScene<T> () where T : MonoBehaviour, new()
	{
		Scene.Car ();
		// The park at height 0.1, with the car raised to 0.3 below, lets AssertPlacedAsWritten
		// show that the layout keeps both heights and sets only x, z and yaw.
		new GameObject ("Park").transform.position = new Vector3 (0, 0.1f, 0);
		T control = Scene.Add<T> ("LevelControl");
		// Both control types have public fields with these names, so reflection fills either one
		// the same way. The layout moves the existing "Park" and "Car" objects and copies the
		// prefabs.
		foreach (string part in new[] { "barriar", "item1", "item2", "item3", "finish", "car" }) {
			GameObject o = part == "finish" ? GameObject.Find ("Park") : part == "car" ? GameObject.Find ("Car") : Scene.Prefab (part, 0.5f);
			typeof(T).GetField (part).SetValue (control, o);
		}
		// The control reads level[currentLevel - 1], so level 2's text goes at index 1.
		string[] level = new string[100];
		level[1] = Layout;
		typeof(T).GetField ("level").SetValue (control, level);
		GameObject.Find ("Car").transform.position = new Vector3 (0, 0.3f, 0);
		Host.Frame ();
		return control;
	}

	static void AssertPlacedAsWritten ()
	{
		var barriers = Scene.All ("Barriar");
		Assert.Equal (2, barriers.Count);
		Assert.Equal (new Vector3 (5, 0, 20), barriers[0].transform.position);
		Scene.AssertNear (0, barriers[0].transform.eulerAngles.y);
		Assert.Equal (new Vector3 (10, 0, 20), barriers[1].transform.position);
		Scene.AssertNear (90, barriers[1].transform.eulerAngles.y);

		GameObject item1 = Assert.Single (Scene.All ("item1(Clone)"));
		// All prefabs here are made the same way, yet only item1 copies keep height 0.5; barriers
		// and item3 land at height 0.
		Assert.Equal (new Vector3 (3, 0.5f, 4), item1.transform.position);
		Scene.AssertNear (45, item1.transform.eulerAngles.y);
		Assert.Empty (Scene.All ("item2(Clone)"));
		Assert.Equal (new Vector3 (7, 0, 8), Assert.Single (Scene.All ("item3(Clone)")).transform.position);

		Transform car = GameObject.Find ("Car").transform, park = GameObject.Find ("Park").transform;
		Assert.Equal (new Vector3 (1, 0.3f, 2), car.position);
		Scene.AssertNear (180, car.eulerAngles.y);
		Assert.Equal (new Vector3 (30, 0.1f, 40), park.position);
		Scene.AssertNear (90, park.eulerAngles.y);
	}

	[Fact]
	public void LevelControlPlacesTheLevelText ()
	{
		GameControl.currentLevel = 2;
		LevelScene<LevelControl> ();
		AssertPlacedAsWritten ();
	}

	[Fact]
	public void LevelControlWinterPlacesTheLevelText ()
	{
		GameControlWinter.currentLevel = 2;
		LevelScene<LevelControlWinter> ();
		AssertPlacedAsWritten ();
	}

	/// <summary>
	/// Scene 2 on level 2, after the menu has written its limits.
	/// </summary>
	static GameControl Round (int limit = 0)
	{
		// Running Menu for one frame writes the time limits that GameControl reads. The prefs
		// survive the second Clear, which removes the menu object.
		Host.Clear ();
		Scene.Add<Menu> ("Menu");
		Host.Frame ();
		Host.Clear ();
		if (limit > 0)
			PlayerPrefs.SetInt ("2", limit);
		Application.loadedLevel = 2;
		GameControl.currentLevel = 2;
		Scene.Car ().transform.position = new Vector3 (10, 0, 10);
		new GameObject ("Park").transform.position = new Vector3 (30, 0, 40);
		GameControl round = Scene.Add<GameControl> ("GameControl");
		Host.Frame ();
		return round;
	}

	static void Park ()
	{
		// 0.7 off the park's x and z is inside the bay, while MovingOrOutsideTheBayTheRoundGoesOn
		// shows 0.9 off in x alone is outside.
		GameObject.Find ("Car").transform.position = new Vector3 (30.7f, 0.3f, 39.3f);
	}

	[Fact]
	public void ParkedAndStoppedForFourSecondsTheRoundSucceeds ()
	{
		GameControl round = Round ();
		Assert.Equal ("50", Scene.Drawn (round.gsTime).text);
		Park ();
		// Each frame advances 0.02 s here, so 190 frames are 3.8 s, short of four seconds in the
		// bay, and 20 more reach 4.2 s.
		Scene.Frames (190);
		Assert.False (GameControl.EndGameState);

		Scene.Frames (20);
		Assert.True (GameControl.IsComplete);
		Assert.NotNull (Scene.Drawn (round.gsStar3));
		Assert.Equal (3, PlayerPrefs.GetInt ("2d"));
		Assert.Equal (4, PlayerPrefs.GetInt ("3d"));

		Scene.Press (round.gsNext);
		Assert.Equal (3, GameControl.currentLevel);
		Assert.Equal (2, Application.loadedLevel);
		Assert.Null (GameObject.Find ("GameControl"));
	}

	[Fact]
	public void MovingOrOutsideTheBayTheRoundGoesOn ()
	{
		Round ();
		GameObject.Find ("Car").transform.position = new Vector3 (30.9f, 0, 40);
		Scene.Frames (210);
		Assert.False (GameControl.EndGameState);

		Park ();
		GameObject.Find ("Car").rigidbody.velocity = new Vector3 (0, 0, 1);
		Host.Frame ();
		Assert.False (GameControl.EndGameState);
	}

	[Fact]
	public void StarsFollowTheTimeLeftAndTheBestRatingIsKept ()
	{
		// A limit of 6 s gives one star under 2 s left, two under 4 s and three from 4 s.
		PlayerPrefs.SetInt ("2d", 3);
		GameControl round = Round (6);
		// 260 frames are 5.2 s, leaving under 2 s of the 6, which earns one star; the saved 3 is
		// not lowered.
		Scene.Frames (260);
		Park ();
		Host.Frame ();
		Assert.NotNull (Scene.Drawn (round.gsStar1));
		Assert.Equal (3, PlayerPrefs.GetInt ("2d"));

		PlayerPrefs.SetInt ("2d", 1);
		round = Round (6);
		// Parked from the start, the round completes after about four seconds with two stars,
		// which replaces the saved 1.
		Park ();
		Scene.Frames (210);
		Assert.NotNull (Scene.Drawn (round.gsStar2));
		Assert.Equal (2, PlayerPrefs.GetInt ("2d"));
	}

	[Fact]
	public void TimeRunsOutAt51SecondsAndNothingIsSaved ()
	{
		GameControl round = Round ();
		Scene.Frames (2540);
		Assert.False (GameControl.EndGameState);

		Scene.Frames (20);
		Assert.True (GameControl.EndGameState);
		Assert.False (GameControl.IsComplete);
		Assert.Equal ("TRY AGAIN", Scene.Drawn (round.gsTry).text);
		Assert.Equal ("0", Scene.Drawn (round.gsTime).text);
		Assert.Equal (0, PlayerPrefs.GetInt ("2d"));
		Assert.Equal (0, PlayerPrefs.GetInt ("3d"));

		// After a failure the next button keeps level 2 and loads nothing, so the GameControl
		// object remains.
		Scene.Press (round.gsNext);
		Assert.Equal (2, GameControl.currentLevel);
		Assert.NotNull (GameObject.Find ("GameControl"));
	}

	[Fact]
	public void EndScreenButtonsAndEscapeLeaveTheRound ()
	{
		// A crash ends the round as the timeout does.
		foreach (int scene in new[] { 0, 1 }) {
			GameControl round = Round ();
			GameControl.EndGameState = true;
			Host.Frame ();
			Scene.Press (scene == 0 ? round.gsHome : round.gsLevels);
			Assert.Equal (scene, Application.loadedLevel);
		}

		GameControl restarted = Round ();
		GameControl.EndGameState = true;
		Host.Frame ();
		Application.loadedLevelName = "Classic";
		Scene.Press (restarted.gsRestart);
		Assert.Equal ("Classic", Application.loadedLevelName);
		Assert.Null (GameObject.Find ("GameControl"));

		Round ();
		Host.keys.Add (KeyCode.Escape);
		Host.Frame ();
		Assert.Equal (1, Application.loadedLevel);
	}

	static GameControlWinter WinterRound ()
	{
		// The winter round reads its limit from "42" (level 2 plus 40); "2" holds a different 50
		// to show it is not read.
		PlayerPrefs.SetInt ("42", 70);
		PlayerPrefs.SetInt ("2", 50);
		Application.loadedLevel = 4;
		GameControlWinter.currentLevel = 2;
		Scene.Car ();
		new GameObject ("Park").transform.position = new Vector3 (30, 0, 40);
		GameControlWinter round = Scene.Add<GameControlWinter> ("GameControlWinter");
		Host.Frame ();
		return round;
	}

	[Fact]
	public void WinterRoundTimesAndSavesOnTheWinterKeys ()
	{
		GameControlWinter round = WinterRound ();
		Assert.Equal ("70", Scene.Drawn (round.gsTime).text);
		Park ();
		Scene.Frames (210);
		Assert.True (GameControlWinter.IsComplete);
		Assert.Equal (3, PlayerPrefs.GetInt ("42d"));
		Assert.Equal (4, PlayerPrefs.GetInt ("43d"));
		Assert.Equal (0, PlayerPrefs.GetInt ("2d"));

		Scene.Press (round.gsLevels);
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void WinterRoundEndedByACrashStaysLostWhenTheCarThenParks ()
	{
		GameControlWinter round = WinterRound ();
		GameObject.Find ("Car").AddComponent<CarControlWinter> ();
		// The car is away from the bay when it crashes, so the round is lost. Parking it
		// afterwards cannot make it a success.
		Scene.Frames (210);
		GameObject.Find ("Car").SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Barriar") });
		Park ();
		Host.Frame ();
		Assert.False (GameControlWinter.IsComplete);
		Assert.Equal ("TRY AGAIN", Scene.Drawn (round.gsTry).text);
		Assert.Equal (0, PlayerPrefs.GetInt ("42d"));
		Assert.Equal (0, PlayerPrefs.GetInt ("43d"));
	}

	[Fact]
	public void WinterEscapeGoesToTheWinterGrid ()
	{
		WinterRound ();
		Host.keys.Add (KeyCode.Escape);
		Host.Frame ();
		Assert.Equal (3, Application.loadedLevel);
	}
}

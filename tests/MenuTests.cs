/*
 * Tests scene 0's parts: Menu, which writes the time limits and quits on Escape; the button
 * scripts, which load a scene, open a link, show a panel or flip the sound; and CarSound, which
 * sets engine pitch and listener volume. Buttons are called with SendMessage("OnClick") in the way
 * NGUI calls them. Sound state is the static Menu.soundState, which CarSound and the pack pause
 * menu also read.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Scene 0: the menu, its buttons (NGUI sends them OnClick), its links, settings and sound.
/// </summary>
public class MenuTests
{
	public MenuTests ()
	{
		Scene.New ();
	}

	static GameObject Button<T> () where T : MonoBehaviour, new()
	{
		// The object takes the type's name, which lets GoMenuReturnsToTheMenuOnEscape find or miss
		// it by that name.
		return Scene.Add<T> (typeof(T).Name).gameObject;
	}

	[Fact]
	public void MenuWritesTheLevelTimeLimitsAndEscapeQuits ()
	{
		Scene.Add<Menu> ("Menu");
		Host.Frame ();
		// Keys are level numbers: "1" to "40" are classic levels, and "41" is winter level 1, at
		// 40 + 1.
		Assert.Equal (50, PlayerPrefs.GetInt ("1"));
		Assert.Equal (95, PlayerPrefs.GetInt ("13"));
		Assert.Equal (80, PlayerPrefs.GetInt ("22"));
		Assert.Equal (150, PlayerPrefs.GetInt ("40"));
		Assert.Equal (50, PlayerPrefs.GetInt ("41"));
		Assert.False (Application.quitAsked);

		Host.keys.Add (KeyCode.Escape);
		Host.Frame ();
		Assert.True (Application.quitAsked);
	}

	[Fact]
	public void SceneButtonsAskForTheirScenes ()
	{
		GameObject[] buttons = { Button<BtnStartGame> (), Button<BtnStartGameP4> (), Button<BtnOldLevel> (), Button<BtnOldLevelW> (), Button<BtnBackMenu> () };
		// Scenes 5 and 6 are the pack level selects, 1 and 3 the classic and winter grids, and 0
		// the menu.
		int[] scenes = { 5, 6, 1, 3, 0 };
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].SendMessage ("OnClick");
			Assert.Equal (scenes[i], Application.loadedLevel);
		}

		Button<BtnQuit> ().SendMessage ("OnClick");
		Assert.True (Application.quitAsked);
	}

	[Fact]
	public void GoMenuReturnsToTheMenuOnEscape ()
	{
		Button<GoMenu> ();
		Host.Frame ();
		// GoMenu loads nothing until Escape, then asks for scene 0 and removes its own object.
		Assert.Equal (-1, Application.loadedLevel);

		Host.keys.Add (KeyCode.Escape);
		Host.Frame ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.Null (GameObject.Find ("GoMenu"));
	}

	[Fact]
	public void LinksOpenTheirOwnAddress ()
	{
		GameObject[] links = { Button<BtnRate> (), Button<BtnMoreGames> (), Button<BgnFacebook> (), Button<BtnAd> (), Button<GoStoreNewGame> () };
		string[] urls = { "market://details?id=com.example.parkingcar", "https://play.google.com/store/apps/developer?id=Example%20Developer",
			"https://www.facebook.com/pages/ExampleGames/000000000000000?ref=hl", "market://details?id=com.example.nightparking", "market://details?id=com.example.nightparking" };
		// The last two buttons open the same address.
		for (int i = 0; i < links.Length; i++) {
			links[i].SendMessage ("OnClick");
			Assert.Equal (urls[i], Application.openedURL);
		}
	}

	[Fact]
	public void SettingsOpensAndClosesThePanel ()
	{
		GameObject panel = new GameObject ("Settings");
		panel.SetActive (false);
		BtnSettings open = Scene.Add<BtnSettings> ("BtnSettings");
		BtnSettingQuit close = Scene.Add<BtnSettingQuit> ("BtnSettingQuit");
		open.settings = close.settings = panel;
		Host.Frame ();

		// Clicking BtnSettings twice shows and then hides the panel. After BtnSettingQuit hides
		// it, the next BtnSettings click shows it again, so closing from the other button does not
		// throw off the toggle.
		open.gameObject.SendMessage ("OnClick");
		Assert.True (panel.activeSelf);
		open.gameObject.SendMessage ("OnClick");
		Assert.False (panel.activeSelf);

		open.gameObject.SendMessage ("OnClick");
		close.gameObject.SendMessage ("OnClick");
		Assert.False (panel.activeSelf);
		open.gameObject.SendMessage ("OnClick");
		Assert.True (panel.activeSelf);
	}

	[Fact]
	public void SoundButtonsSwapAndSetTheSoundState ()
	{
		BtnSoundOn on = Scene.Add<BtnSoundOn> ("BtnSoundOn");
		BtnSoundOff off = Scene.Add<BtnSoundOff> ("BtnSoundOff");
		on.sound_off = off.gameObject;
		off.sound_on = on.gameObject;
		// With sound on at start, only the sound-on button is shown.
		Host.Frame ();
		Assert.True (on.gameObject.activeSelf);
		Assert.False (off.gameObject.activeSelf);

		// Clicking the shown button turns sound off and swaps which of the two is active.
		on.gameObject.SendMessage ("OnClick");
		Assert.False (Menu.soundState);
		Assert.False (on.gameObject.activeSelf);
		Assert.True (off.gameObject.activeSelf);

		off.gameObject.SendMessage ("OnClick");
		Assert.True (Menu.soundState);
		Assert.True (on.gameObject.activeSelf);
	}

	[Fact]
	public void CarSoundFollowsTheCarsSpeed ()
	{
		GameObject car = Scene.Car ();
		AudioSource engine = Scene.Add<AudioSource> ("Audio_Car_Sound");
		engine.gameObject.AddComponent<CarSound> ();
		Host.Frame ();
		Assert.True (engine.isPlaying);
		Scene.AssertNear (0.55f, engine.pitch);
		Assert.Equal (1, AudioListener.volume);

		// The horizontal speed here is 10, and it raises the pitch from 0.55 to 1.05.
		car.rigidbody.velocity = new Vector3 (0, -3, 10);
		Host.Frame ();
		Scene.AssertNear (1.05f, engine.pitch);
	}

	[Fact]
	public void CarSoundMutesTheListenerWhenSoundIsOffAndRestoresItWhenOn ()
	{
		Menu.soundState = false;
		Scene.Car ();
		Scene.Add<AudioSource> ("Audio_Car_Sound").gameObject.AddComponent<CarSound> ();
		Host.Frame ();
		// With sound off, CarSound silences the listener; a later level started with sound on sets
		// it back to 1.
		Assert.Equal (0, AudioListener.volume);

		// The next level, started after sound is turned back on.
		Host.Clear ();
		Menu.soundState = true;
		Scene.Car ();
		Scene.Add<AudioSource> ("Audio_Car_Sound").gameObject.AddComponent<CarSound> ();
		Host.Frame ();
		Assert.Equal (1, AudioListener.volume);
	}
}

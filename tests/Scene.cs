using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for the tests: empties the scene and the saved state, builds objects as a scene
/// file would, and runs frames.
/// </summary>
static class Scene
{
	public static void New ()
	{
		Host.Clear ();
		PlayerPrefs.DeleteAll ();
		Host.keys.Clear ();
		Input.touches = new Touch[0];
		Time.timeScale = 1;
		Screen.width = 800;
		Screen.height = 480;
		Application.loadedLevel = -1;
		Application.loadedLevelName = "Scene";
		Application.openedURL = null;
		Application.quitAsked = false;
		Menu.soundState = true;
		AudioListener.volume = 1;
		GameControl.EndGameState = GameControlWinter.EndGameState = GameControlsNew.end_game_state = false;
		MadLevelManager.MadLevelConfiguration.levels.Clear ();
	}

	public static T Add<T> (string name) where T : Component, new()
	{
		return Host.Art (new GameObject (name).AddComponent<T> ());
	}

	/// <summary>
	/// A prefab: out of the scene's reach until copied.
	/// </summary>
	public static GameObject Prefab (string name, float y = 0)
	{
		GameObject prefab = new GameObject (name);
		prefab.transform.position = new Vector3 (0, y, 0);
		prefab.SetActive (false);
		return prefab;
	}

	public static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame ();
	}

	public static void Touch (float x, float y, TouchPhase phase, int finger = 0)
	{
		Input.touches = new[] { new Touch { position = new Vector2 (x, y), phase = phase, fingerId = finger } };
	}

	public static Host.Drawn Drawn (GUIStyle style)
	{
		return Host.drawn.FirstOrDefault (d => d.style == style);
	}

	/// <summary>
	/// Taps the middle of the first button drawn with that style, then runs the frame that reads it.
	/// </summary>
	public static void Press (GUIStyle style)
	{
		Rect rect = Drawn (style).rect;
		Host.Tap (rect.x + rect.width / 2, rect.y + rect.height / 2);
		Host.Frame ();
	}

	/// <summary>
	/// Every active object of that name, in the order made.
	/// </summary>
	public static List<GameObject> All (string name)
	{
		List<GameObject> found = new List<GameObject> ();
		for (GameObject o; (o = GameObject.Find (name)) != null; o.SetActive (false))
			found.Add (o);
		found.ForEach (o => o.SetActive (true));
		return found;
	}

	/// <summary>
	/// The car as the scripts look it up: wheel colliders, visible wheels, lamps and the crash sound.
	/// </summary>
	public static GameObject Car (string name = "Car")
	{
		GameObject car = new GameObject (name);
		car.AddComponent<Rigidbody> ();
		car.AddComponent<AudioSource> ();
		foreach (string wheel in new[] { "FL", "FR", "RL", "RR" }) {
			Add<WheelCollider> ("Wheel" + wheel);
			new GameObject ("LWheel" + wheel);
		}
		Add<Light> ("Lamb1");
		Add<Light> ("Lamb2");
		Add<AudioSource> ("CrashSound");
		return car;
	}

	public static void AssertNear (float expected, float actual, float within = 0.01f)
	{
		Assert.InRange (actual, expected - within, expected + within);
	}
}

// The start: this program plays Unity's part. It builds each scene's objects as the scene file would,
// runs frames, and gives the taps, touches and physics that a player and the engine would give.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Touch (float x, float y, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = new Vector2 (x, y), phase = phase } };
	}

	static void Main ()
	{
		// Scene 0: the main menu. NGUI sends OnClick to the tapped button.
		new GameObject ("Menu").AddComponent<Menu> ();
		GameObject classic = new GameObject ("BtnOldLevel");
		classic.AddComponent<BtnOldLevel> ();
		Host.Frame ();
		Console.WriteLine ("menu: level 1 has " + PlayerPrefs.GetInt ("1") + " s");
		classic.SendMessage ("OnClick");
		Console.WriteLine ("classic levels button: scene " + Application.loadedLevel + " asked for");

		// Scene 1: the classic level grid. Cell 1 stands at (42, 87, 70, 70).
		Host.Art (new GameObject ("Levels").AddComponent<Levels> ());
		Host.Frame ();
		Host.Tap (77, 122);
		Host.Frame ();
		Console.WriteLine ("grid, cell 1 tapped: scene " + Application.loadedLevel + " asked for, level " + GameControl.currentLevel);

		// Scene 2: the classic level, its text as the inspector holds it.
		Application.loadedLevelName = "Level";
		GameObject car = new GameObject ("Car");
		car.AddComponent<Rigidbody> ();
		car.AddComponent<AudioSource> ();
		Host.Art (car.AddComponent<CarControl> ());
		foreach (string wheel in new[] { "FL", "FR", "RL", "RR" }) {
			new GameObject ("Wheel" + wheel).AddComponent<WheelCollider> ();
			new GameObject ("LWheel" + wheel);
		}
		new GameObject ("Lamb1").AddComponent<Light> ();
		new GameObject ("Lamb2").AddComponent<Light> ();
		new GameObject ("CrashSound").AddComponent<AudioSource> ();
		GameObject park = new GameObject ("Park");
		new GameObject ("CameraFollow");
		LevelControl layout = new GameObject ("LevelControl").AddComponent<LevelControl> ();
		layout.level[0] = "4,8:12,12:0,0-::-::-::-0:0:0-6:20:90";
		layout.barriar = new GameObject ("BarrierPrefab");
		layout.barriar.SetActive (false);
		layout.car = car;
		layout.finish = park;
		GameControl round = Host.Art (new GameObject ("GameControl").AddComponent<GameControl> ());
		Host.Art (new GameObject ("Wheel").AddComponent<SteeringWheelControl> ());
		Host.Art (new GameObject ("Camera").AddComponent<CarCameraFollow> ());
		Host.Frame ();
		Console.WriteLine ("level 1: " + GameObject.Find ("Barriar").name + " at " + GameObject.Find ("Barriar").transform.position + ", bay at " + park.transform.position);

		// Drive: hold the gas pedal, then turn the wheel a quarter turn clockwise about its centre (85, 85).
		WheelCollider frontLeft = GameObject.Find ("WheelFL").GetComponent<WheelCollider> ();
		Touch (760, 100, TouchPhase.Stationary);
		Host.Frame ();
		Console.WriteLine ("gas held: motor torque " + frontLeft.motorTorque);
		Touch (85, 150, TouchPhase.Began);
		Host.Frame ();
		Touch (150, 85, TouchPhase.Moved);
		Host.Frame ();
		Host.Frame ();
		Console.WriteLine ("wheel turned clockwise: wheel " + SteeringWheelControl.wheelAngle + ", steer angle " + frontLeft.steerAngle);
		Touch (150, 85, TouchPhase.Ended);

		// Physics: the car rolls into the bay and stops there.
		car.transform.position = new Vector3 (6.2f, 0, 19.8f);
		car.rigidbody.velocity = new Vector3 (0, 0, 0);
		while (!GameControl.EndGameState)
			Host.Frame ();
		Host.Drawn star = Host.drawn.First (d => d.style == round.gsStar1 || d.style == round.gsStar2 || d.style == round.gsStar3 || d.style == round.gsTry);
		Console.WriteLine ("round over with " + Host.drawn.First (d => d.style == round.gsTime).text + " s left; the end screen shows " + (star.text == "" ? star.style.name : star.text));
		Console.WriteLine ("rating saved for level 1 (\"1d\"): " + PlayerPrefs.GetInt ("1d") + ", level 2 (\"2d\"): " + PlayerPrefs.GetInt ("2d") + " (4 = open)");
	}
}

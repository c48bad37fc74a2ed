/*
 * Tests the three car controls and the two steering wheels by setting touches, running a frame,
 * and reading torques, steer angles, the brake lamp and audio. The constructor gives every test a
 * fresh scene with a car and a SteeringWheelControl. A car control reads the wheel through its
 * static wheelAngle. Each control switches to braking when its round's end flag is set:
 * GameControl, GameControlWinter or GameControlsNew.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The pedals, brakes, steering and crashes of the three car controls, and the steering wheel.
/// Touches are at 800 x 480, y up from the bottom.
/// </summary>
public class DrivingTests
{
	readonly GameObject car;
	readonly WheelCollider frontLeft, rearLeft;

	public DrivingTests ()
	{
		Scene.New ();
		car = Scene.Car ();
		// The wheel runs in every test, beside whichever car control the test adds, or alone when
		// none is added.
		Scene.Add<SteeringWheelControl> ("Wheel");
		frontLeft = GameObject.Find ("WheelFL").GetComponent<WheelCollider> ();
		rearLeft = GameObject.Find ("WheelRL").GetComponent<WheelCollider> ();
	}

	static float Lamp ()
	{
		// "Lamb1" is the light whose intensity the brake turns on.
		return GameObject.Find ("Lamb1").light.intensity;
	}

	[Fact]
	public void CarControlDrivesBrakesAndSteers ()
	{
		Host.Art (car.AddComponent<CarControl> ());
		// (760, 100), bottom right, is the gas pedal; it drives both the front and rear wheels.
		Scene.Touch (760, 100, TouchPhase.Stationary);
		Host.Frame ();
		Assert.Equal (30, rearLeft.motorTorque);
		Assert.Equal (30, frontLeft.motorTorque);

		// A touch beginning at (760, 250), above the pedal, switches direction, so the same pedal
		// touch then gives -30.
		Scene.Touch (760, 250, TouchPhase.Began);
		Host.Frame ();
		Scene.Touch (760, 100, TouchPhase.Stationary);
		Host.Frame ();
		Assert.Equal (-30, rearLeft.motorTorque);

		// (650, 100) is the brake pedal: it applies 100 and lights the lamp at 8.
		Scene.Touch (650, 100, TouchPhase.Stationary);
		Host.Frame ();
		Assert.Equal (100, rearLeft.brakeTorque);
		Assert.Equal (8, Lamp ());

		// The steer angle is the wheel angle divided by -12, so 120 gives -10; after release the
		// brake falls back to the idle 35.
		SteeringWheelControl.wheelAngle = 120;
		Scene.Touch (650, 100, TouchPhase.Ended);
		Host.Frame ();
		Assert.Equal (35, rearLeft.brakeTorque);
		Assert.Equal (0, Lamp ());
		Scene.AssertNear (-10, frontLeft.steerAngle);
		// The visible wheel turns with the collider, and -10 reads back as a yaw of 350.
		Scene.AssertNear (360 + frontLeft.steerAngle, GameObject.Find ("LWheelFL").transform.localRotation.eulerAngles.y);
	}

	[Fact]
	public void CarControlHoldsTheBrakeAtTheEndAndSetsThePitch ()
	{
		car.AddComponent<CarControl> ();
		car.rigidbody.velocity = new Vector3 (0, 0, 10);
		Host.Frame ();
		// At speed 10 the pitch is (2.8 + 3) × 0.15 = 0.87.
		Scene.AssertNear ((10 * 0.28f + 3) * 0.15f, car.audio.pitch);

		GameControl.EndGameState = true;
		Host.Frame ();
		Assert.Equal (60, rearLeft.brakeTorque);
	}

	[Fact]
	public void CarControlCrashEndsTheRoundAsFailed ()
	{
		car.AddComponent<CarControl> ();
		Host.Frame ();
		AudioSource crash = GameObject.Find ("CrashSound").audio;

		// A "Tree" does not end the round, while "Barriar" and "E" do. IsComplete is set first to
		// show that the crash clears it.
		car.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Tree") });
		Assert.False (GameControl.EndGameState);
		Assert.False (crash.isPlaying);

		GameControl.IsComplete = true;
		car.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Barriar") });
		Assert.True (GameControl.EndGameState);
		Assert.False (GameControl.IsComplete);
		Assert.True (crash.isPlaying);

		GameControl.EndGameState = false;
		car.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("E") });
		Assert.True (GameControl.EndGameState);
	}

	[Fact]
	public void CarControlWinterDrivesAndCrashesOnTheWinterRound ()
	{
		car.AddComponent<CarControlWinter> ();
		Scene.Touch (760, 100, TouchPhase.Stationary);
		Host.Frame ();
		Assert.Equal (30, rearLeft.motorTorque);
		Assert.Equal (0, rearLeft.brakeTorque);

		GameControlWinter.EndGameState = true;
		Host.Frame ();
		Assert.Equal (60, rearLeft.brakeTorque);

		GameControlWinter.EndGameState = false;
		car.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("Barriar") });
		Assert.True (GameControlWinter.EndGameState);
		Assert.False (GameControl.EndGameState);
		Assert.True (GameObject.Find ("CrashSound").audio.isPlaying);
	}

	/// <summary>
	/// CarControlNew takes its colliders and wheel meshes through public fields, so each one is
	/// assigned here. Each front mesh goes into two fields.
	/// </summary>
	CarControlNew NewCar ()
	{
		CarControlNew control = Host.Art (car.AddComponent<CarControlNew> ());
		control.frontWheel1 = frontLeft;
		control.frontWheel2 = GameObject.Find ("WheelFR").GetComponent<WheelCollider> ();
		control.rearWheel1 = rearLeft;
		control.rearWheel2 = GameObject.Find ("WheelRR").GetComponent<WheelCollider> ();
		control.frontW1 = control.frontW1_ = GameObject.Find ("LWheelFL");
		control.frontW2 = control.frontW2_ = GameObject.Find ("LWheelFR");
		control.backW1 = GameObject.Find ("LWheelRL");
		control.backW2 = GameObject.Find ("LWheelRR");
		return control;
	}

	[Fact]
	public void CarControlNewCapsTheSpeedAt60 ()
	{
		NewCar ();
		Scene.Touch (760, 100, TouchPhase.Stationary);
		// 16 × 3.6 = 57.6, under the cap of 60, so the gas still gives 40. At exactly 60 with no
		// touch, the motor is off and the idle brake of 35 holds.
		car.rigidbody.velocity = new Vector3 (0, 0, 16);
		Host.Frame ();
		Assert.Equal (40, rearLeft.motorTorque);
		Assert.Equal (40, frontLeft.motorTorque);

		car.rigidbody.velocity = new Vector3 (0, 0, 60 / 3.6f);
		Input.touches = new Touch[0];
		Host.Frame ();
		Assert.Equal (0, rearLeft.motorTorque);
		Assert.Equal (35, rearLeft.brakeTorque);
	}

	[Fact]
	public void CarControlNewStopsAndHidesThePedalsAtTheEnd ()
	{
		CarControlNew control = NewCar ();
		Scene.Touch (760, 100, TouchPhase.Stationary);
		Host.Frame ();
		Assert.Contains (Host.drawn, d => d.texture == control.pGasTexture);

		GameControlsNew.end_game_state = true;
		Host.Frame ();
		Assert.Equal (0, rearLeft.motorTorque);
		Assert.Equal (0, frontLeft.motorTorque);
		Assert.Equal (60, rearLeft.brakeTorque);
		Assert.DoesNotContain (Host.drawn, d => d.texture == control.pGasTexture || d.texture == control.pBrakeTextureO);
	}

	[Fact]
	public void CarControlNewRespawnsAFallenCarAndFailsTheRound ()
	{
		NewCar ();
		// -3.9 is still above the fall line; -4 respawns the car at (-48, 1.5, 52) and fails the
		// round, clearing complete_game.
		car.transform.position = new Vector3 (3, -3.9f, 3);
		Host.Frame ();
		Assert.False (GameControlsNew.end_game_state);

		GameControlsNew.complete_game = true;
		car.transform.position = new Vector3 (3, -4, 3);
		Host.Frame ();
		Assert.Equal (new Vector3 (-48, 1.5f, 52), car.transform.position);
		Assert.True (GameControlsNew.end_game_state);
		Assert.False (GameControlsNew.complete_game);
	}

	[Fact]
	public void WheelTurnedAQuarterClockwiseSteersRight ()
	{
		car.AddComponent<CarControl> ();
		// The wheel's square is 10..160 on both axes; its centre is (85, 85).
		Scene.Touch (85, 150, TouchPhase.Began);
		Host.Frame ();
		// From the top of the wheel to its right side is a quarter turn clockwise, which reads as
		// -90 and steers 90 / 12 = 7.5.
		Scene.Touch (150, 85, TouchPhase.Moved);
		Host.Frame ();
		Scene.Touch (150, 85, TouchPhase.Stationary);
		Host.Frame ();
		Scene.AssertNear (-90, SteeringWheelControl.wheelAngle);
		Scene.AssertNear (7.5f, frontLeft.steerAngle);

		// Released, the wheel returns toward 0 by steps. After one frame it is between -89 and -1,
		// and 20 more frames bring it to 0.
		Input.touches = new Touch[0];
		Host.Frame ();
		Assert.InRange (SteeringWheelControl.wheelAngle, -90 + 1, -1);
		Scene.Frames (20);
		Assert.Equal (0, SteeringWheelControl.wheelAngle);
	}

	[Fact]
	public void WheelTurnsOnlyForATouchThatBeganOnIt ()
	{
		// (300, 150) lies outside the wheel's square, so later moves of that touch leave the angle
		// at 0.
		Scene.Touch (300, 150, TouchPhase.Began);
		Host.Frame ();
		Scene.Touch (150, 85, TouchPhase.Moved);
		Host.Frame ();
		Assert.Equal (0, SteeringWheelControl.wheelAngle);
	}

	[Fact]
	public void WheelStopsAtAFullTurnEitherWay ()
	{
		Scene.Touch (85, 150, TouchPhase.Began);
		Host.Frame ();
		// Five quarter turns clockwise: 0 → -90 → ... → -450, held at -360.
		float[,] path = { { 150, 85 }, { 85, 20 }, { 20, 85 }, { 85, 150 }, { 150, 85 } };
		for (int i = 0; i < 5; i++) {
			Scene.Touch (path[i, 0], path[i, 1], TouchPhase.Moved);
			Host.Frame ();
		}
		// The angle stops at -360 even though the path goes a quarter turn further.
		Scene.AssertNear (-360, SteeringWheelControl.wheelAngle);
	}

	[Fact]
	public void SteeringWheelControlNewIsTheWheelThatCarControlNewReads ()
	{
		// Clearing drops the constructor's car and wheel, so only SteeringWheelControlNew runs. A
		// quarter turn counterclockwise reads as +90.
		Host.Clear ();
		Scene.Car ();
		Scene.Add<SteeringWheelControlNew> ("Wheel");
		Scene.Touch (85, 150, TouchPhase.Began);
		Host.Frame ();
		Scene.Touch (20, 85, TouchPhase.Moved);
		Host.Frame ();
		Scene.AssertNear (90, SteeringWheelControlNew.wheelAngle);
		// GUI rects count y from the top, so the square at touch y 10..160 is drawn from y 480 -
		// 150 - 10 = 320.
		Assert.Contains (Host.drawn, d => d.rect == new Rect (10, 480 - 150 - 10, 150, 150));
	}
}

/*
 * Drives a four-wheel car from on-screen touch pedals and the angle held in SteeringWheelControl,
 * and draws the pedal and gear buttons. Start finds the wheel colliders and visible wheel objects
 * by name and scales button sizes against the reference size in Menu. Each Update, PedalControl
 * turns touches into motor, brake and vState, which then set torque, steering, brake lights and
 * engine pitch. OnGUI reads the same fields to pick textures, and a crash sets GameControlWinter's
 * end-game flags, which stop touch handling and hold the rear brakes.
 */
using UnityEngine;

public class CarControlWinter : MonoBehaviour
{
	
	public Texture2D pGasTexture;
	public Texture2D pGasTextureO;
	private Rect pGasPosition;
	public float pGasWidth = 70f;
	public float pGasHeight = 170f;
	public Texture2D pBrakeTexture;
	public Texture2D pBrakeTextureO;
	private Rect pBrakePosition;
	public float pBrakeWidth = 105f;
	public float pBrakeHeight = 70f;
	public Texture2D vDTexture;
	private Rect vDPosition;
	public float vDWidth = 65f;
	public float vDHeight = 140f;
	public Texture2D vRTexture;
	private Rect vRPosition;
	public float vRWidth = 65f;
	public float vRHeight = 140f;
	private WheelCollider frontWheel1;
	private WheelCollider frontWheel2;
	private WheelCollider rearWheel1;
	private WheelCollider rearWheel2;
	private GameObject frontW1;
	private GameObject frontW2;
	private GameObject backW1;
	private GameObject backW2;
	private float motor;
	/// <summary>
	/// Sign multiplier for drive torque, toggled between 1 and -1 by the gear button; OnGUI draws
	/// vDTexture when it is 1 and vRTexture otherwise.
	/// </summary>
	private float vState = 1f;
	public float steer;
	public float brake;
	public float wheelXrotation;

	private void Start()
	{
		frontWheel1 = GameObject.Find("WheelFL").GetComponent<WheelCollider>();
		frontWheel2 = GameObject.Find("WheelFR").GetComponent<WheelCollider>();
		rearWheel1 = GameObject.Find("WheelRL").GetComponent<WheelCollider>();
		rearWheel2 = GameObject.Find("WheelRR").GetComponent<WheelCollider>();
		frontW1 = GameObject.Find("LWheelFL");
		frontW2 = GameObject.Find("LWheelFR");
		backW1 = GameObject.Find("LWheelRL");
		backW2 = GameObject.Find("LWheelRR");
		// Sizes are scaled by screen size over Menu's reference size, so on a screen twice as wide
		// as Menu.scrWidth a 70 gas width becomes 140. The sizes must be scaled before the Rects
		// below are built.
		pGasWidth = pGasWidth * Screen.width / Menu.scrWidth;
		pGasHeight = pGasHeight * Screen.height / Menu.scrHeight;
		pBrakeWidth = pBrakeWidth * Screen.width / Menu.scrWidth;
		pBrakeHeight = pBrakeHeight * Screen.height / Menu.scrHeight;
		vDWidth = vDWidth * Screen.width / Menu.scrWidth;
		vDHeight = vDHeight * Screen.height / Menu.scrHeight;
		vRWidth = vRWidth * Screen.width / Menu.scrWidth;
		vRHeight = vRHeight * Screen.height / Menu.scrHeight;
		// GUI Rects count y from the top, so these anchor the buttons bottom-right with 10-pixel
		// margins: brake sits left of gas, and the gear button sits above gas.
		pGasPosition = new Rect(Screen.width - pGasWidth - 10f, Screen.height - pGasHeight - 10f, pGasWidth, pGasHeight);
		pBrakePosition = new Rect(Screen.width - pGasWidth - 20f - pBrakeWidth, Screen.height - pBrakeHeight - 10f, pBrakeWidth, pBrakeHeight);
		vDPosition = new Rect(Screen.width - vDWidth - 10f, Screen.height - vDHeight - pGasHeight - 30f, vDWidth, vDHeight);
		vRPosition = new Rect(Screen.width - vRWidth - 10f, Screen.height - vRHeight - pGasHeight - 30f, vRWidth, vRHeight);
	}

	private void Update()
	{
		PedalControl();
		// A wheelAngle of 120 gives a steer angle of -10 degrees.
		steer = -(SteeringWheelControl.wheelAngle / 12f);
		// Spin angle for the visible wheels grows by rear-left rpm times 0.14 each frame.
		wheelXrotation += rearWheel1.rpm * 0.14f;
		// All four wheels get the same torque, which is 0, 30 or -30 since motor is 0 or 1.
		rearWheel1.motorTorque = 30f * vState * motor;
		rearWheel2.motorTorque = 30f * vState * motor;
		frontWheel1.motorTorque = 30f * vState * motor;
		frontWheel2.motorTorque = 30f * vState * motor;
		frontWheel1.steerAngle = steer;
		frontWheel2.steerAngle = steer;
		rearWheel1.brakeTorque = 100f * brake;
		rearWheel2.brakeTorque = 100f * brake;
		// After a crash the rear brakes hold at 60 whatever the pedals say.
		if (GameControlWinter.EndGameState)
		{
			rearWheel1.brakeTorque = 60f;
			rearWheel2.brakeTorque = 60f;
		}
		// With no pedal pressed during play, a light 35 brake slows the coasting car.
		if (motor == 0f && brake == 0f && !GameControlWinter.EndGameState)
		{
			rearWheel1.brakeTorque = 35f;
			rearWheel2.brakeTorque = 35f;
		}
		frontW1.transform.localRotation = Quaternion.Euler(wheelXrotation, steer, 0f);
		frontW2.transform.localRotation = Quaternion.Euler(wheelXrotation, steer, 0f);
		backW1.transform.localRotation = Quaternion.Euler(wheelXrotation, 0f, 0f);
		backW2.transform.localRotation = Quaternion.Euler(wheelXrotation, 0f, 0f);
		// Brake is only 0 or 1 here, so this band just tests whether the brake is released.
		if (brake <= 0.1f && brake >= -0.1f)
		{
			GameObject.Find("Lamb1").transform.light.intensity = 0f;
			GameObject.Find("Lamb2").transform.light.intensity = 0f;
		}
		else
		{
			GameObject.Find("Lamb1").transform.light.intensity = 8f;
			GameObject.Find("Lamb2").transform.light.intensity = 8f;
		}
		// At rest the pitch is 0.45; at a speed of 10 it is (2.8 + 3) * 0.15 = 0.87.
		transform.audio.pitch = (rigidbody.velocity.magnitude * 0.28f + 3f) * 0.15f;
	}

	private void PedalControl()
	{
		foreach (Touch touch in Input.touches)
		{
			if (!GameControlWinter.EndGameState)
			{
				// Any touch outside the steering-wheel strip, or one that has ended, clears both
				// pedals before the hit tests. So the pedal state comes from the last such touch
				// in the array.
				if (!(touch.position.x > 10f && touch.position.x < SteeringWheelControl.wheelSizeCon + 10f && (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)))
				{
					motor = 0f;
					brake = 0f;
				}
				if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
				{
					// Touch y counts from the bottom, so 10 to 10 + pGasHeight matches the
					// bottom-anchored gas Rect.
					if (touch.position.x > Screen.width - 10f - pGasWidth && touch.position.x < Screen.width - 10f && touch.position.y > 10f && touch.position.y < 10f + pGasHeight)
					{
						motor = 1f;
					}
				}
				if (touch.phase == TouchPhase.Ended && touch.position.x > Screen.width - pGasWidth && touch.position.x < Screen.width - 10f && touch.position.y > 10f && touch.position.y < 10f + pGasHeight)
				{
					motor = 0f;
				}
				if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
				{
					// The brake test checks only x, so a touch at any height in that column
					// counts.
					if (touch.position.x > Screen.width - 20f - pGasWidth - pBrakeWidth && touch.position.x < Screen.width - 10f - pGasWidth)
					{
						brake = 1f;
					}
				}
				if (touch.phase == TouchPhase.Ended && touch.position.x > Screen.width - 20f - pGasWidth - pBrakeWidth && touch.position.x < Screen.width - 10f - pGasWidth)
				{
					brake = 0f;
				}
				// The gear toggles only on Began, so a held finger flips it once.
				if (touch.phase == TouchPhase.Began && touch.position.x > Screen.width - 10f - vDWidth && touch.position.x < Screen.width - 10f && touch.position.y > pGasHeight + 30f && touch.position.y < pGasHeight + vDHeight + 30f)
				{
					if (vState == -1f)
					{
						vState = 1f;
					}
					else
					{
						vState = -1f;
					}
				}
			}
		}
	}

	private void OnCollisionEnter(Collision col)
	{
		// Hitting an object named "Barriar" or "E" ends the run as not complete. The crash sound
		// is started only when it is not already playing.
		if (col.gameObject.name == "Barriar" || col.gameObject.name == "E")
		{
			motor = 0f;
			GameControlWinter.EndGameState = true;
			GameControlWinter.IsComplete = false;
			if (!GameObject.Find("CrashSound").transform.audio.isPlaying)
			{
				GameObject.Find("CrashSound").transform.audio.Play();
			}
		}
	}

	private void OnGUI()
	{
		// Motor and brake are only ever 0 or 1, so one texture of each pair is drawn.
		if (motor == 1f)
		{
			GUI.DrawTexture(pGasPosition, pGasTexture);
		}
		if (motor == 0f)
		{
			GUI.DrawTexture(pGasPosition, pGasTextureO);
		}
		if (brake == 1f)
		{
			GUI.DrawTexture(pBrakePosition, pBrakeTexture);
		}
		if (brake == 0f)
		{
			GUI.DrawTexture(pBrakePosition, pBrakeTextureO);
		}
		if (vState == 1f)
		{
			GUI.DrawTexture(vDPosition, vDTexture);
		}
		else
		{
			GUI.DrawTexture(vRPosition, vRTexture);
		}
	}
}

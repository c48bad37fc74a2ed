/*
 * Turns on-screen touch pedals and an external steering angle into wheel collider forces for a
 * four-wheeled car, and draws the pedals as GUI textures. Start finds the wheel colliders and
 * meshes by scene name and sizes the pedal areas to the screen. Each Update first runs
 * PedalControl, which sets the motor, brake and vState fields from touches. It then applies those
 * fields to the colliders, spins the meshes and sets the brake lamps and engine pitch. OnGUI reads
 * the same fields to pick textures, and a crash into a barrier ends the game through GameControl's
 * static flags.
 */
using UnityEngine;

public class CarControl : MonoBehaviour 
{
	//Texture2D
	public Texture2D pGasTexture;
	public Texture2D pGasTextureO;
	private Rect pGasPosition;
	
	public Texture2D pBrakeTexture;
	public Texture2D pBrakeTextureO;
	private Rect pBrakePosition;
	
	public Texture2D vDTexture;
	private Rect vDPosition;
	
	public Texture2D vRTexture;
	private Rect vRPosition;
	
	public float pGasWidth = 70;
	public float pGasHeight = 170;
	
	public float pBrakeWidth = 105;
	public float pBrakeHeight = 70;
	
	public float vDWidth = 65;
	public float vDHeight = 140;
	
	public float vRWidth = 65;
	public float vRHeight = 140;

	WheelCollider frontWheel1;
	WheelCollider frontWheel2;
	WheelCollider rearWheel1;
	WheelCollider rearWheel2;
	GameObject frontW1;
	GameObject frontW2;
	GameObject backW1;
	GameObject backW2;

	float motor;
	public float steer;
	public float brake;
	public float wheelXrotation;

	/// <summary>
	/// Direction multiplier for every motor torque: 1 drives forward and -1 reverses; the
	/// drive/reverse button flips it.
	/// </summary>
	float vState = 1;

	void Start ()
	{
		frontWheel1 = GameObject.Find ("WheelFL").GetComponent <WheelCollider> ();
		frontWheel2 = GameObject.Find ("WheelFR").GetComponent <WheelCollider> ();
		rearWheel1 = GameObject.Find ("WheelRL").GetComponent <WheelCollider> ();
		rearWheel2 = GameObject.Find ("WheelRR").GetComponent <WheelCollider> ();
		
		frontW1 = GameObject.Find ("LWheelFL");
		frontW2 = GameObject.Find ("LWheelFR");
		backW1 = GameObject.Find ("LWheelRL");
		backW2 = GameObject.Find ("LWheelRR");

		// Sizes are authored for a Menu.scrWidth by Menu.scrHeight screen and scaled per axis; on
		// a screen twice the reference width, pGasWidth 70 becomes 140.
		pGasWidth = pGasWidth*Screen.width/Menu.scrWidth;
		pGasHeight = pGasHeight*Screen.height/Menu.scrHeight;
		
		pBrakeWidth = pBrakeWidth*Screen.width/Menu.scrWidth;
		pBrakeHeight =  pBrakeHeight*Screen.height/Menu.scrHeight;
		
		vDWidth =  vDWidth*Screen.width/Menu.scrWidth;
		vDHeight =  vDHeight*Screen.height/Menu.scrHeight;
		
		vRWidth = vRWidth*Screen.width/Menu.scrWidth;
		vRHeight = vRHeight*Screen.height/Menu.scrHeight;

		// Rects use the GUI's top-left origin: gas sits 10 px in from the right and bottom edges,
		// brake 10 px left of gas, and drive/reverse 20 px above gas. PedalControl tests the same
		// areas in touch coordinates, measured from the bottom.
		pGasPosition = new Rect (Screen.width - pGasWidth - 10, Screen.height - pGasHeight - 10, pGasWidth, pGasHeight);
		
		pBrakePosition = new Rect (Screen.width - pGasWidth - 20 - pBrakeWidth, Screen.height - pBrakeHeight - 10, pBrakeWidth, pBrakeHeight);
		
		vDPosition = new Rect (Screen.width - vDWidth - 10, Screen.height - vDHeight - pGasHeight - 30, vDWidth, vDHeight);
		
		vRPosition =new Rect (Screen.width - vRWidth - 10, Screen.height - vRHeight - pGasHeight - 30, vRWidth, vRHeight);
	}


	void Update ()
	{
		//Drive
		PedalControl ();

		// Inverts and scales the steering wheel's angle; a wheelAngle of 120 gives a front wheel
		// angle of -10 degrees.
		steer = -(SteeringWheelControl.wheelAngle/12);

		//Spin the wheels around their local x axis
		wheelXrotation += rearWheel1.rpm * 0.14f;

		//Move the wheels forward
		rearWheel1.motorTorque = 30.0f * vState *  motor;
		rearWheel2.motorTorque = 30.0f * vState * motor;
		
		// All four wheels drive with the same torque; motor 1 in reverse gives each wheel -30.
		frontWheel1.motorTorque = 30.0f * vState * motor;
		frontWheel2.motorTorque = 30.0f * vState * motor;
		
		frontWheel1.steerAngle = steer;
		frontWheel2.steerAngle = steer;

		//Braking force
		rearWheel1.brakeTorque = 100.0f * brake;
		rearWheel2.brakeTorque = 100.0f * brake;

		// Later assignments win over the pedal brake: an ended game holds 60 on the rear wheels,
		// and during play with no pedal pressed an idle 35 slows the car.
		if (GameControl.EndGameState == true)
		{
			rearWheel1.brakeTorque = 60;
			rearWheel2.brakeTorque = 60;
		}

		if ((motor == 0) && (brake == 0) && (GameControl.EndGameState == false))
		{
			rearWheel1.brakeTorque = 35;
			rearWheel2.brakeTorque = 35;
		}
		
		
		//Rotate wheels
		frontW1.transform.localRotation = Quaternion.Euler (wheelXrotation, steer, 0);
		frontW2.transform.localRotation = Quaternion.Euler (wheelXrotation, steer, 0);
		backW1.transform.localRotation = Quaternion.Euler (wheelXrotation, 0, 0);
		backW2.transform.localRotation = Quaternion.Euler (wheelXrotation, 0, 0);

		//Lamp On/Off
		if (brake <= 0.1f && brake >= -0.1f)
		{
			GameObject.Find ("Lamb1").transform.light.intensity  = 0;
			GameObject.Find ("Lamb2").transform.light.intensity  = 0;
		}
		else
		{
			GameObject.Find ("Lamb1").transform.light.intensity  = 8;
			GameObject.Find ("Lamb2").transform.light.intensity  = 8;
		}

		//Sound
		transform.audio.pitch = (rigidbody.velocity.magnitude * 0.28f + 3) * 0.15f;
	}

	/// <summary>
	/// Touches are handled in order, so a later touch can overwrite what an earlier one set in the
	/// same frame; after the game ends this method changes nothing.
	/// </summary>
	void PedalControl ()
	{
		foreach (Touch touch in Input.touches)
		{
			if (GameControl.EndGameState == false)
			{
				//Release pedals unless the touch holds the steering wheel
				if (!((touch.position.x > 10) && (touch.position.x < SteeringWheelControl.wheelSizeCon + 10) && ((touch.phase == TouchPhase.Began) || (touch.phase == TouchPhase.Moved) || (touch.phase == TouchPhase.Stationary))))
				{
					// Any touch that is not a live press inside the steering strip clears both
					// pedals before the hit tests below, so lifting a finger or touching elsewhere
					// releases them.
					motor = 0;
					brake = 0;
				}

				//Gas
				if ((touch.phase == TouchPhase.Began) || (touch.phase == TouchPhase.Moved) || (touch.phase == TouchPhase.Stationary))
				{
					if (touch.position.x > Screen.width-10 - pGasWidth)
					{
						if (touch.position.x < Screen.width-10)
						{
							if (touch.position.y > 10)
							{
								if (touch.position.y < 10 + pGasHeight)
								{
									motor = 1f;
								}
							}
						}
					}
				}
				if (touch.phase == TouchPhase.Ended)
				{
					if (touch.position.x > Screen.width-pGasWidth)
					{
						if (touch.position.x < Screen.width-10)
						{
							if (touch.position.y > 10)
							{
								if (touch.position.y < 10 + pGasHeight)
								{
									motor = 0;
								}
							}
						}
					}
				}
				
				//Brake
				if ((touch.phase == TouchPhase.Began) || (touch.phase == TouchPhase.Moved) || (touch.phase == TouchPhase.Stationary))
				{
					// The brake area tests x only: the strip from the brake's left edge to the gas
					// pedal's left edge, at any height.
					if (touch.position.x > Screen.width-20 - pGasWidth - pBrakeWidth)
					{
						if (touch.position.x < Screen.width-10 - pGasWidth)
						{
							brake = 1;
						}
					}
				}
				
				if (touch.phase == TouchPhase.Ended)
				{
					if (touch.position.x > Screen.width-20 - pGasWidth - pBrakeWidth)
					{
						if (touch.position.x < Screen.width-10 - pGasWidth)
						{
							brake = 0;
						}
					}
				}

				//Drive/Reverse
				if (touch.phase == TouchPhase.Began)
				{
					// Toggles only on Began, so a held finger switches direction once.
					if (touch.position.x > Screen.width - 10 - vDWidth)
					{
						if (touch.position.x < Screen.width-10)
						{
							if (touch.position.y > pGasHeight + 30)
							{
								if (touch.position.y < pGasHeight + vDHeight + 30)
								{
									if (vState == -1)
									{
										vState = 1;
									}
									else
									{
										vState = -1;
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The crash sound starts only if it is not already playing, so repeated contacts don't restart
	/// it.
	/// </summary>
	void OnCollisionEnter (Collision col)
	{
		if ((col.gameObject.name == "Barriar") || (col.gameObject.name == "E"))
		{
			motor = 0;
			GameControl.EndGameState = true;
			GameControl.IsComplete = false;

			if (!GameObject.Find ("CrashSound").transform.audio.isPlaying)
			{
				GameObject.Find ("CrashSound").transform.audio.Play ();
			}
		}
	}

	void OnGUI ()
	{
		// PedalControl sets motor and brake only to 0 or 1, so one texture of each pair is drawn.
		if (motor == 1)
		{
			GUI.DrawTexture (pGasPosition, pGasTexture);
		}
		if (motor == 0)
		{
			GUI.DrawTexture (pGasPosition, pGasTextureO);
		}

		if (brake == 1)
		{
			GUI.DrawTexture (pBrakePosition, pBrakeTexture);
		}
		if (brake == 0)
		{
			GUI.DrawTexture (pBrakePosition, pBrakeTextureO);
		}

		if (vState == 1)
		{
			GUI.DrawTexture (vDPosition, vDTexture);
		}
		else
		{
			GUI.DrawTexture (vRPosition, vRTexture);
		}
	}
}

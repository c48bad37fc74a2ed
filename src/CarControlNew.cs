/*
 * Drives a car from touch pedals and SteeringWheelControlNew's angle, caps its speed, respawns it
 * after a fall and draws the pedal controls while the game runs. Start scales the pedal sizes and
 * screen rectangles. Each Update runs PedalControl to set motor, brake and vState and measures
 * ground speed. It then applies torque, brakes and steering to the inspector-assigned wheel
 * colliders and rotates the wheel meshes. End-of-game state is shared through GameControlsNew's
 * static flags, which Update and PedalControl read and the respawn sets.
 */
using UnityEngine;

public class CarControlNew : MonoBehaviour 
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
	
	public GUIStyle gs_km;
	
	public float pGasWidth = 70;
	public float pGasHeight = 170;
	
	public float pBrakeWidth = 105;
	public float pBrakeHeight = 70;
	
	public float vDWidth = 65;
	public float vDHeight = 140;
	
	public float vRWidth = 65;
	public float vRHeight = 140;
	
	public WheelCollider frontWheel1;
	public WheelCollider frontWheel2;
	public WheelCollider rearWheel1;
	public WheelCollider rearWheel2;
	/// <summary>
	/// Steering yaw goes to frontW1_ and frontW2_, while frontW1, frontW2, backW1 and backW2 only
	/// spin about their x axis.
	/// </summary>
	public GameObject frontW1;
	public GameObject frontW2;
	public GameObject frontW1_;
	public GameObject frontW2_;
	public GameObject backW1;
	public GameObject backW2;
	
	float motor;
	public float steer;
	public float brake;
	public float wheelXrotation;
	
	/// <summary>
	/// 1 drives forward and -1 reverses; it signs all four motor torques.
	/// </summary>
	float vState = 1;
	/// <summary>
	/// Ground speed in m/s from the forward and sideways velocity components, leaving vertical
	/// motion out.
	/// </summary>
	public float sSpeedMS;
	
	void Start ()
	{
		// Scaled per axis from a Menu.scrWidth by Menu.scrHeight reference; at twice the reference
		// height, pGasHeight 170 becomes 340.
		pGasWidth = pGasWidth * Screen.width / Menu.scrWidth;
		pGasHeight = pGasHeight * Screen.height / Menu.scrHeight;

		pBrakeWidth = pBrakeWidth * Screen.width / Menu.scrWidth;
		pBrakeHeight =  pBrakeHeight * Screen.height / Menu.scrHeight;

		vDWidth =  vDWidth * Screen.width / Menu.scrWidth;
		vDHeight =  vDHeight * Screen.height / Menu.scrHeight;

		vRWidth = vRWidth * Screen.width / Menu.scrWidth;
		vRHeight = vRHeight * Screen.height / Menu.scrHeight;

		// GUI rects have a top-left origin, while PedalControl measures touch y from the bottom;
		// both place gas 10 px from the bottom-right corner and drive/reverse 20 px above it.
		pGasPosition = new Rect (Screen.width - pGasWidth - 10, Screen.height - pGasHeight - 10, pGasWidth, pGasHeight);
		
		pBrakePosition = new Rect (Screen.width - pGasWidth - 20 - pBrakeWidth, Screen.height - pBrakeHeight - 10, pBrakeWidth, pBrakeHeight);
		
		vDPosition = new Rect (Screen.width - vDWidth - 10, Screen.height - vDHeight - pGasHeight - 30, vDWidth, vDHeight);
		
		vRPosition =new Rect (Screen.width - vRWidth - 10, Screen.height - vRHeight - pGasHeight - 30, vRWidth, vRHeight);
	}
	
	
	void Update ()
	{
		//Drive
		PedalControl ();

		// A wheelAngle of 120 becomes a front wheel angle of -10 degrees.
		steer = -(SteeringWheelControlNew.wheelAngle/12);

		//Spin the wheels around their local x axis
		wheelXrotation += rearWheel1.rpm * 0.14f;

		//Speed
		sSpeedMS = new Vector2 (Vector3.Dot (rigidbody.velocity, transform.forward), 
		                        Vector3.Dot (rigidbody.velocity, transform.right)).magnitude;

		//LimitSpeed
		if (sSpeedMS*3.6f < 60)
		{
			//Move the wheels forward
			rearWheel1.motorTorque = 40.0f * vState *  motor;
			rearWheel2.motorTorque = 40.0f * vState * motor;
			
			frontWheel1.motorTorque = 40.0f * vState * motor;
			frontWheel2.motorTorque = 40.0f * vState * motor;
		}
		else
		{
			// At or above 60 km/h, about 16.7 m/s, torque is cut and motor cleared, so with no
			// brake held the idle brake below engages.
			motor = 0;

			rearWheel1.motorTorque = 0;
			rearWheel2.motorTorque = 0;
			
			frontWheel1.motorTorque = 0;
			frontWheel2.motorTorque = 0;
		}
		frontWheel1.steerAngle = steer;
		frontWheel2.steerAngle = steer;

		//Braking force
		rearWheel1.brakeTorque = 100.0f * brake;
		rearWheel2.brakeTorque = 100.0f * brake;

		// Overrides the torque and brake set above: an ended game gets no drive and a fixed 60
		// rear brake.
		if (GameControlsNew.end_game_state == true)
		{
			rearWheel1.motorTorque = 0;
			rearWheel2.motorTorque = 0;
			
			frontWheel1.motorTorque = 0;
			frontWheel2.motorTorque = 0;

			rearWheel1.brakeTorque = 60;
			rearWheel2.brakeTorque = 60;
		}

		// Idle brake while playing with neither pedal pressed.
		if ((motor == 0) && (brake == 0) && (GameControlsNew.end_game_state == false))
		{
			rearWheel1.brakeTorque = 35;
			rearWheel2.brakeTorque = 35;
		}
		
		
		//Rotate wheels
		frontW1_.transform.localRotation = Quaternion.Euler (0, 0, steer);
		// Steering turns the separate front objects about their local z axis; the spin below is
		// about x.
		frontW2_.transform.localRotation = Quaternion.Euler (0, 0, steer);

		frontW1.transform.localRotation = Quaternion.Euler (wheelXrotation, 0, 0);
		frontW2.transform.localRotation = Quaternion.Euler (wheelXrotation, 0, 0);
		backW1.transform.localRotation = Quaternion.Euler (wheelXrotation, 0, 0);
		backW2.transform.localRotation = Quaternion.Euler (wheelXrotation, 0, 0);

		//Respawn
		if (transform.position.y <= -4)
		{
			// Falling to y -4 or below resets the car to a fixed start pose with zero velocity and
			// ends the game as not complete.
			transform.position = new Vector3 (-48f, 1.5f, 52f);
			transform.rotation = Quaternion.Euler (0, 0, 0);
			rigidbody.velocity = Vector3.zero;
			GameControlsNew.end_game_state = true;
			GameControlsNew.complete_game = false;
		}
	}
	
	/// <summary>
	/// Touches are processed in order, and a later one can overwrite pedal values set by an earlier
	/// one; input is ignored once the game ends.
	/// </summary>
	void PedalControl ()
	{
		foreach (Touch touch in Input.touches)
		{
			if (GameControlsNew.end_game_state == false)
			{				
				//Release pedals unless the touch holds the steering wheel
				if (!((touch.position.x > 10) && (touch.position.x < SteeringWheelControlNew.wheelSizeCon + 10) && ((touch.phase == TouchPhase.Began) || (touch.phase == TouchPhase.Moved) || (touch.phase == TouchPhase.Stationary))))
				{
					// A touch outside the steering strip, or one no longer pressing, clears both
					// pedals before the hit tests below decide them again.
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
					// Tests x only: the brake reacts anywhere in the strip between its left edge
					// and the gas pedal.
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
					// Flips direction only on Began, so a held finger toggles once.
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
	
	void OnGUI ()
	{
		// Depth 2 draws these behind GUI at lower depth; nothing is drawn after the game ends.
		GUI.depth = 2;
		if (GameControlsNew.end_game_state == false)
		{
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
}

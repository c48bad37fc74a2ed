/*
 * Keeps a looping car sound playing and raises its pitch with the car's speed, after muting or
 * unmuting all audio from Menu.soundState.
 */
using UnityEngine;

public class CarSound : MonoBehaviour
{
	GameObject car;
	float car_speed;
	
	void Start()
	{
		if (Menu.soundState) {
			AudioListener.volume = 1.0f;
		} else {
			AudioListener.volume = 0.0f;
		}

		car = GameObject.Find("Car");
	}
	
	void Update()
	{
		if (!transform.audio.isPlaying)
		{
			transform.audio.Play ();
		}
		
		
		// Uses speed in the car's own horizontal plane, ignoring velocity along its up axis. Pitch
		// is 0.05 per unit plus 0.55, so a speed of 10 gives 1.05.
		car_speed = new Vector2(Vector3.Dot(car.rigidbody.velocity, car.transform.forward),
		                        Vector3.Dot(car.rigidbody.velocity, car.transform.right)).magnitude;
		
		transform.audio.pitch = (car_speed * 0.5f + 5.5f) * 0.1f;
	}
}

/*
 * Orbits in place around its own position: each frame it turns its yaw at 40 degrees per second
 * and eases its height toward the car's height plus the offset, leaving x and z unchanged.
 */
using UnityEngine;

public class CarCameraFollowRotating : MonoBehaviour {
	
	private Transform car = null;
	private float angle = 0;
	public float height = 3.35f;
	public float heightDamping = 2f;
	
	// Use this for initialization
	void Start () {
		car = GameObject.Find("Car").transform;
	}
	
	// Update is called once per frame
	void Update () {
		float wantedHeight = car.position.y + height ;
		// Scaled by frame time, so one full turn takes 9 seconds at any frame rate.
		angle += Time.deltaTime * 40;

		float currentHeight = transform.position.y;
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Set the height
		transform.position = new Vector3 (transform.position.x,currentHeight,transform.position.z);
		
		transform.rotation = Quaternion.Euler(0, angle, 0);
	}
	
	void OnGUI(){
		
	}
}

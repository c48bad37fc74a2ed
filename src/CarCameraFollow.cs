/*
 * Chase camera that trails the object named "Car" and aims at the one named "CameraFollow". Each
 * LateUpdate eases its yaw and height toward the car's, then places itself distance units behind
 * along the eased yaw. An on-screen button cycles the views through two flags; cameraHeightState
 * is static, so it is shared by all instances and kept across scene loads.
 */
using UnityEngine;

public class CarCameraFollow : MonoBehaviour {
	
	private Transform car = null;
	private Transform KameraTakip = null;
	public float distance = 6.57f;
	public float height = 3.35f;
	public float rotationDamping = 0.67f;
	public float heightDamping = 2f;
	public float zoomRatio = 0.5f;
	
	private Vector3 rotationVector;
	
	private bool cameraState = false;
	
	private Rect cCameraPosition;
	public float cCameraWidth =70;
	public float cCameraHeight =70;
	
	public GUIStyle gsCamera;

	static bool cameraHeightState = false;

	// Use this for initialization
	void Start () {


		// Scales the button from the reference screen size: 70 at a reference width of 800 becomes
		// 140 on a 1600-wide screen.
		cCameraWidth = (cCameraWidth * UnityEngine.Screen.width) / Menu.scrWidth;
		cCameraHeight = (cCameraHeight * UnityEngine.Screen.height) / Menu.scrHeight;
		
		cCameraPosition = new Rect(1, 1, cCameraWidth, cCameraHeight);
		
		car= GameObject.Find("Car").transform;
		KameraTakip = GameObject.Find("CameraFollow").transform;
	}
	
	
	void LateUpdate () {
	
		 float wantedRotationAngle = car.eulerAngles.y ;
		 float wantedHeight = car.position.y + height ;
		
		 float currentRotationAngle = transform.eulerAngles.y;
		
		 // Rear view starts from the opposite yaw; with the damping negative, LerpAngle clamps t
		 // to 0 and the yaw stays reversed.
		 if(cameraState){

			currentRotationAngle = car.eulerAngles.y + 180;
		 }

		 // The height offset is re-set here every frame from the flag, so this choice decides the
		 // height actually used.
		 if(cameraHeightState){
			height = 7f;
		 }
		 else{
		 	height = 2.2f;
		 }
		 
		
		 float currentHeight = transform.position.y;
		
		
		 currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping* Time.deltaTime);
		 currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		 Quaternion currentRotation = Quaternion.Euler (0,currentRotationAngle,0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		
		transform.position = car.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height
		transform.position = new Vector3 (transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (KameraTakip);

	}
	
	void OnGUI(){
	
		// Presses cycle: raise, then switch to the raised rear view, then return low and behind
		// with both flags cleared.
		if(GUI.Button(cCameraPosition, string.Empty, gsCamera)){
			
			if(!cameraHeightState){
				
				height = 6f;	 
				cameraHeightState = true;

			}
			
			else{

				height = 2.2f;
				rotationDamping = -rotationDamping;

				if(cameraState){
					
					cameraState = false;
					// Turns the camera back 180 degrees so easing resumes from behind the car.
					this.transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y - 180, transform.eulerAngles.z);
					cameraHeightState = false;
				}
				
				else{
					
					cameraState = true;
					this.transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
				}
				
			}	
			
		}
	}
}

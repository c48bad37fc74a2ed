/*
 * Chase camera like CarCameraFollow, but it moves in FixedUpdate, uses uheight as its normal
 * height offset and 5 when raised, and draws its view button in the second slot below the top-left
 * corner.
 */
using UnityEngine;

public class CarCameraFollowNew : MonoBehaviour {
	
	private Transform car = null;
	private Transform KameraTakip = null;
	public float distance = 6.57f;
	private float height = 3.35f;
	public float rotationDamping = 0.67f;
	public float heightDamping = 2f;
	public float zoomRatio = 0.5f;
	public float uheight;
	private Vector3 rotationVector;
	
	private bool cameraState = false;
	static bool cameraHeightState = false ;
	
	private Rect cCameraPosition;
	private float cCameraWidth =60;
	private float cCameraHeight =60;
	
	public GUIStyle gsCamera;
	
	
	// Use this for initialization
	void Start () {

		// Both scales take the larger ratio, so the button stays square: ratios 2 and 1.5 both
		// become 2, giving a 120 by 120 button at y 122.
		float scale_w = UnityEngine.Screen.width  / Menu.scrWidth;
		float scale_h = UnityEngine.Screen.height  / Menu.scrHeight;

		if(scale_h > scale_w){
			scale_w = scale_h;
		}
		else{
			scale_h = scale_w;
		}

		// The y offset of one button height plus 2 puts this button just below a first one at the
		// top left.
		cCameraPosition = new Rect(1, cCameraHeight * scale_h + 2, cCameraWidth * scale_w, cCameraHeight * scale_h);
		
		KameraTakip = GameObject.Find("CameraFollow").transform;
		car= GameObject.Find("Car").transform;
	}
	
	
	void FixedUpdate () {
		
		float wantedRotationAngle = car.eulerAngles.y ;
		float wantedHeight = car.position.y + height ;
		
		float currentRotationAngle = transform.eulerAngles.y;

		// Rear view starts from the opposite yaw so the camera faces back at the car from in
		// front.
		if(cameraState){
			
			currentRotationAngle = car.eulerAngles.y + 180;
		}
		
		// The offset is rewritten every step from the flag, so the raised height holds until the
		// button clears it.
		if(cameraHeightState){
			height = 5f;
		}
		
		else{
			height = uheight ;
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

		// A depth of 2 draws this button behind any GUI that uses a lower depth.
		GUI.depth = 2;

		// Presses cycle: raise, then switch to the raised rear view, then return to uheight behind
		// with both flags cleared.
		if(GUI.Button(cCameraPosition, string.Empty, gsCamera)){
			
			if(!cameraHeightState){
				
				height = 5f;	 
				cameraHeightState = true;
			
			}
			
			else{
				
				height = uheight;
				// The sign flips on every pass: negative damping holds the yaw through the rear
				// view (LerpAngle clamps t to 0), and the next pass restores it.
				rotationDamping = -rotationDamping;
				
				if(cameraState){
					
					cameraState = false;
					// Turns back 180 degrees so easing resumes from behind the car.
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

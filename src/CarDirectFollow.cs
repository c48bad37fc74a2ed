/*
 * Drives a chase camera from FixedUpdate. Each step it eases its yaw toward the yaw of the object
 * named CameraFollow, and its height toward that object's height plus an offset. It then places
 * itself distance metres behind that object and looks at it. An on-screen button cycles the static
 * camera_state through three views. DoShake, or the static do_shake flag, starts a short random
 * rotation shake.
 */
using UnityEngine;

public class CarDirectFollow : MonoBehaviour
{
	
	private Transform target;
	public float rotationDamping = 0.67f;
	public float zoomRatio = 0.5f;
	private Vector3 rotationVector;
	private float rotationDampingTemp, heightTemp;

	public GUIStyle gs_camera;
	private Rect rect_camera;
	public float camera_btn_width;
	public float camera_btn_height;
	/// <summary>
	/// Static, so the chosen view is shared by every instance and kept when a scene loads.
	/// </summary>
	private static int camera_state = 1;
	private bool cam_rotate_state = false;
	private float ratio_w, ratio_h;

	//////////////////////Shake/////////////////////
	public bool Shaking;
	private float ShakeDecay;//Speed of fading out
	private float ShakeIntensity;//Intensity(amount) of fading.
	private Vector3 OriginalPos;//The initial position of the camera.
	private Quaternion OriginalRot;//The initial rotation of the camera.
	public static bool do_shake = false;
	//////////////////////////////////////////////////

	void Start()
	{
		ratio_w = Screen.width / Menu.scrWidth;
		ratio_h = Screen.height / Menu.scrHeight;
		// Both ratios take the larger value so the button keeps its aspect. The rect sits two
		// button widths plus 10 units in from the right edge and 5 units from the top, all scaled.
		if (ratio_h > ratio_w) {
			ratio_w = ratio_h;
		} else {
			ratio_h = ratio_w;
		}
		rect_camera = new Rect(Screen.width - (10 + 2 * camera_btn_width) * ratio_w, 5 * ratio_w, camera_btn_width * ratio_w, camera_btn_height * ratio_w);

		Shaking = false;
		target = GameObject.Find("CameraFollow").transform;
		// Saved so that states 1 and 2 can undo the zero damping set by state 3, and so that state
		// 2 adds its extra 1.1 to the original height instead of stacking it.
		rotationDampingTemp = rotationDamping;
		heightTemp = height;
	}

	void Update()
	{

	}

	public float distance = 6.57f;
	public float height = 3.35f;
	public float heightDamping = 2.0f;

	/*
	 * @fn Follows the car's transform; camera_state sets the view's height and angle
	 */
	void FixedUpdate()
	{
		if (camera_state == 1)
			height = heightTemp;
		if (camera_state == 2)
			height = heightTemp + 1.1f;

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		
		float currentRotationAngle = transform.eulerAngles.y;
		// Runs once after entering state 3. The yaw is flipped 180 degrees, and zero damping makes
		// the lerp factor zero, so the yaw then stays put instead of following the target.
		if (camera_state == 3 && cam_rotate_state) {
			currentRotationAngle = transform.eulerAngles.y + 180.0f;
			cam_rotate_state = false;
			rotationDamping = 0.0f;
		}
		float currentHeight = transform.position.y;

		// The factor is damping times the step: with 0.67 and a 0.02 s step, the yaw closes 1.34%
		// of the remaining gap each step.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);



		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		// Always look at the target
		transform.LookAt(target);



		// Shake
		if(ShakeIntensity>0)
		{
			// Overwrites the LookAt rotation with the rotation saved in DoShake, each component
			// jittered by up to a fifth of the intensity.
			transform.rotation=new Quaternion(	
			                                  	OriginalRot.x + Random.Range(-ShakeIntensity,ShakeIntensity) *.2f, 
			                                  	OriginalRot.y + Random.Range(-ShakeIntensity,ShakeIntensity) *.2f, 
			                                  	OriginalRot.z + Random.Range(-ShakeIntensity,ShakeIntensity) *.2f, 
			                                  	OriginalRot.w + Random.Range(-ShakeIntensity,ShakeIntensity) *.2f);

			// Starting at 0.05 and losing 0.002 per step, the shake lasts about 25 fixed steps.
			ShakeIntensity -= ShakeDecay;
		}
		else if (Shaking)
		{
			Shaking =false;
		}

		// Lets other code request a shake through the static flag, which is cleared once used.
		if (do_shake) {
			DoShake ();
			do_shake = false;
		}
			
	}

	public void DoShake()
	{
		OriginalPos = transform.position;
		OriginalRot = transform.rotation;
		ShakeIntensity = 0.05f;
		ShakeDecay = 0.002f;
		Shaking =true;
	}

	void OnGUI()
	{
		if (GUI.Button(rect_camera, string.Empty, gs_camera) == true) {

			// Cycles 1 to 2 to 3 and back to 1.
			if(camera_state == 1) {
				camera_state = 2;
				rotationDamping = rotationDampingTemp;
			}
			else if(camera_state == 2) {
				camera_state = 3;
				cam_rotate_state = true;
			}
			else {
				camera_state = 1;
				rotationDamping = rotationDampingTemp;
			}

		}
	}
}

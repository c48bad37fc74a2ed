using UnityEngine;

/// <summary>
/// On-screen steering wheel at the bottom left. A touch that begins on it takes hold of it and turns
/// it by the change in the touch's angle about its centre; let go, it turns back to 0.
/// </summary>
public class SteeringWheelControl : MonoBehaviour
{
	public Texture2D wheelTexture;
	public float wheelSize = 150;
	public float maxAngle = 360;
	public float returnSpeed = 360;

	// Degrees, counter-clockwise in touch coordinates, so a clockwise turn is negative and steers
	// right.
	public static float wheelAngle;
	// The wheel's size on this screen; its square stands 10 px in from the left and bottom edges.
	public static int wheelSizeCon;

	private Rect wheelPosition;
	private Vector2 wheelCenter;
	private int holdingFinger = -1;
	private float touchAngle;

	void Start ()
	{
		wheelSizeCon = (int)(wheelSize * Screen.width / Menu.scrWidth);
		wheelAngle = 0;

		wheelPosition = new Rect (10, Screen.height - wheelSizeCon - 10, wheelSizeCon, wheelSizeCon);
		wheelCenter = new Vector2 (10 + wheelSizeCon / 2f, 10 + wheelSizeCon / 2f);
	}

	void Update ()
	{
		bool held = false;
		foreach (Touch touch in Input.touches)
		{
			// Touch y is measured from the bottom of the screen.
			Vector2 fromCenter = touch.position - wheelCenter;
			float angle = Mathf.Atan2 (fromCenter.y, fromCenter.x) * Mathf.Rad2Deg;

			if ((touch.phase == TouchPhase.Began) && (touch.position.x > 10) && (touch.position.x < wheelSizeCon + 10) && (touch.position.y > 10) && (touch.position.y < wheelSizeCon + 10))
			{
				holdingFinger = touch.fingerId;
				touchAngle = angle;
				held = true;
			}
			else if ((touch.fingerId == holdingFinger) && ((touch.phase == TouchPhase.Moved) || (touch.phase == TouchPhase.Stationary)))
			{
				wheelAngle = Mathf.Clamp (wheelAngle + Mathf.DeltaAngle (touchAngle, angle), -maxAngle, maxAngle);
				touchAngle = angle;
				held = true;
			}
		}

		if (!held)
		{
			holdingFinger = -1;
			wheelAngle = Mathf.MoveTowards (wheelAngle, 0, returnSpeed * Time.deltaTime);
		}
	}

	void OnGUI ()
	{
		GUI.DrawTexture (wheelPosition, wheelTexture);
	}
}

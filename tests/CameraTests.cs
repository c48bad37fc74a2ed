using UnityEngine;
using Xunit;

/// <summary>
/// The follow cameras, in a scene with the car and the point they look at (CameraFollow), and the
/// viewport camera.
/// </summary>
public class CameraTests
{
	readonly Transform car, target;

	public CameraTests ()
	{
		Scene.New ();
		car = new GameObject ("Car").transform;
		car.position = new Vector3 (10, 1, 10);
		car.rotation = Quaternion.Euler (0, 90, 0);
		target = new GameObject ("CameraFollow").transform;
		target.position = new Vector3 (10, 2, 10);
		target.rotation = car.rotation;
	}

	static void AssertLooksAt (Transform camera, Transform at)
	{
		Vector3 to = at.position - camera.position;
		Vector3 forward = camera.forward;
		Scene.AssertNear (1, Vector3.Dot (forward, to) / to.magnitude, 0.001f);
	}

	/// <summary>
	/// Where a camera stands distance behind the car along a yaw, on the ground plane.
	/// </summary>
	void AssertBehind (Transform camera, float yaw, float distance = 6.57f)
	{
		Vector3 expected = car.position - Quaternion.Euler (0, yaw, 0) * Vector3.forward * distance;
		Scene.AssertNear (expected.x, camera.position.x, 0.05f);
		Scene.AssertNear (expected.z, camera.position.z, 0.05f);
	}

	[Fact]
	public void CarCameraFollowTrailsTheCarAndCyclesItsViews ()
	{
		CarCameraFollow follow = Scene.Add<CarCameraFollow> ("Camera");
		Transform camera = follow.transform;
		Host.Frame ();
		// The yaw eases from 0 toward the car's 90 by 0.67 × 0.02, the height from 0 by 2 × 0.02.
		AssertBehind (camera, 90 * 0.67f * 0.02f);
		Scene.AssertNear ((1 + 3.35f) * 0.04f, camera.position.y);
		AssertLooksAt (camera, target);

		Scene.Frames (600);
		AssertBehind (camera, camera.eulerAngles.y);
		Scene.AssertNear (1 + 2.2f, camera.position.y);

		Host.Tap (30, 30);
		Scene.Frames (400);
		Scene.AssertNear (1 + 7, camera.position.y);

		Host.Tap (30, 30);
		Scene.Frames (2);
		AssertBehind (camera, 270);
		AssertLooksAt (camera, target);

		// Leaving the rear view turns the camera back behind the car, with no swing.
		Host.Tap (30, 30);
		Scene.Frames (2);
		AssertBehind (camera, 90);
		Scene.Frames (398);
		Scene.AssertNear (1 + 2.2f, camera.position.y);
		Scene.AssertNear (90, camera.eulerAngles.y, 1);
	}

	[Fact]
	public void CarCameraFollowNewUsesItsOwnHeightsAndButton ()
	{
		CarCameraFollowNew follow = Scene.Add<CarCameraFollowNew> ("Camera");
		follow.uheight = 1.5f;
		Transform camera = follow.transform;
		Scene.Frames (600);
		AssertBehind (camera, camera.eulerAngles.y);
		Scene.AssertNear (1 + 1.5f, camera.position.y);
		AssertLooksAt (camera, target);

		Host.Tap (30, 62 + 30);
		Scene.Frames (400);
		Scene.AssertNear (1 + 5, camera.position.y);

		Host.Tap (30, 62 + 30);
		Scene.Frames (2);
		AssertBehind (camera, 270);
		Host.Tap (30, 62 + 30);
		Scene.Frames (2);
		AssertBehind (camera, 90);
		Scene.Frames (398);
		Scene.AssertNear (1 + 1.5f, camera.position.y);

		// Back in the low view, the camera follows the car's turns again.
		car.rotation = Quaternion.Euler (0, 30, 0);
		Scene.Frames (600);
		AssertBehind (camera, 30);
	}

	[Fact]
	public void CarCameraFollowRotatingTurnsAtFortyDegreesASecond ()
	{
		Transform camera = Scene.Add<CarCameraFollowRotating> ("Camera").transform;
		Scene.Frames (50);
		Scene.AssertNear (40, camera.eulerAngles.y, 0.05f);
		Scene.AssertNear ((1 + 3.35f) * (1 - Mathf.Pow (0.96f, 50)), camera.position.y);
	}

	[Fact]
	public void CarDirectFollowCyclesItsViews ()
	{
		CarDirectFollow follow = Scene.Add<CarDirectFollow> ("Camera");
		follow.camera_btn_width = follow.camera_btn_height = 60;
		Transform camera = follow.transform;
		Scene.Frames (600);
		AssertBehind (camera, camera.eulerAngles.y);
		Scene.AssertNear (2 + 3.35f, camera.position.y);
		AssertLooksAt (camera, target);

		// The button stands two widths plus 10 in from the right edge: x 670..730.
		Host.Tap (700, 30);
		Scene.Frames (400);
		Scene.AssertNear (2 + 3.35f + 1.1f, camera.position.y);

		float yaw = camera.eulerAngles.y;
		Host.Tap (700, 30);
		Scene.Frames (100);
		Scene.AssertNear ((yaw + 180) % 360, camera.eulerAngles.y, 0.05f);

		Host.Tap (700, 30);
		Scene.Frames (600);
		Scene.AssertNear (yaw, camera.eulerAngles.y, 1);
		Scene.AssertNear (2 + 3.35f, camera.position.y);
	}

	[Fact]
	public void CarDirectFollowShakesAboutItsRotationForAboutTwentyFiveSteps ()
	{
		CarDirectFollow follow = Scene.Add<CarDirectFollow> ("Camera");
		Scene.Frames (600);
		Quaternion still = follow.transform.rotation;
		CarDirectFollow.do_shake = true;
		Host.Frame ();
		Assert.True (follow.Shaking);
		Assert.False (CarDirectFollow.do_shake);

		Host.Frame ();
		Quaternion shaken = follow.transform.rotation;
		Assert.NotEqual (still, shaken);
		Assert.InRange (shaken.y, still.y - 0.011f, still.y + 0.011f);

		Scene.Frames (23);
		Assert.True (follow.Shaking);
		Scene.Frames (3);
		Assert.False (follow.Shaking);
	}

	[Fact]
	public void ViewportFollowsTheScreenRectBetweenItsCorners ()
	{
		Camera main = Scene.Add<Camera> ("Main Camera");
		main.transform.position = new Vector3 (0, 0, -10);
		UIViewport viewport = Scene.Add<UIViewport> ("Viewport");
		Camera camera = viewport.gameObject.AddComponent<Camera> ();
		viewport.fullSize = 2;
		Host.Frame ();
		Assert.Equal (new Rect (0, 0, 1, 1), camera.rect);

		viewport.topLeft = new GameObject ("TopLeft").transform;
		viewport.topLeft.position = new Vector3 (-2, 1, 0);
		viewport.bottomRight = new GameObject ("BottomRight").transform;
		viewport.bottomRight.position = new Vector3 (2, -1, 0);
		Host.Frame ();
		// 48 px a unit about the screen's centre (400, 240): the corners stand at (304, 288) and (496, 192).
		Assert.Equal (new Rect (0.38f, 0.4f, 0.24f, 0.2f), camera.rect);
		Assert.Equal (0.4f, camera.orthographicSize);
	}
}

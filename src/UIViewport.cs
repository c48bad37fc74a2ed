/*
 * Keeps this camera's viewport on the screen rectangle between two marker transforms as the source
 * camera sees them, and scales its orthographic size with that rectangle's height.
 */
using UnityEngine;

/// <summary>
/// Example script showing how it's possible to sync two cameras of different viewport sizes.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = camera;

        // With no source set, the main camera at start is used instead.
        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            var p0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            var p1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y rises upward, so bottomRight gives the bottom edge: markers at y 600 and
            // 200 on an 800-high screen give y 0.25 and height 0.5.
            var rect = new Rect(p0.x / Screen.width, p1.y / Screen.height,
                (p1.x - p0.x) / Screen.width, (p0.y - p1.y) / Screen.height);
            var size = fullSize * rect.height;

            if (rect != mCam.rect)
                mCam.rect = rect;

            if (mCam.orthographicSize != size)
                mCam.orthographicSize = size;
        }
    }
}

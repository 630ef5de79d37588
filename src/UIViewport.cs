using UnityEngine;

/// <summary>
/// Fits the camera's viewport rectangle and orthographic size to the screen area between two transforms.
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

	/// <summary>
	/// Cache the camera and fall back to the main camera as the source.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Sync up the rect and orthographic size.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Only topLeft's active state decides visibility; bottomRight's is not checked.
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen space starts at the bottom left, so y and height run from bottomRight up
				// to topLeft. On an 800x600 screen with tl (100,500) and br (300,200), the rect is
				// (0.125, 0.333, 0.25, 0.5).
				Rect rect = new Rect(
					tl.x / Screen.width,
					br.y / Screen.height,
					(br.x - tl.x) / Screen.width,
					(tl.y - br.y) / Screen.height);

				// Scaling the size with the rect height keeps world units per pixel the same as at
				// fullSize: height 0.5 with fullSize 1 gives size 0.5.
				float height = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != height) mCam.orthographicSize = height;
				mCam.enabled = true;
			}
			else mCam.enabled = false;
		}
	}
}

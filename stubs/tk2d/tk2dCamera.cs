// Stand-in for 2D Toolkit's camera (the plug-in is not here): keeps its zoom and viewport rect and
// hands out the engine camera on the same object.
using UnityEngine;

public class tk2dCameraSettings
{
	public Rect rect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
	private tk2dCameraSettings cameraSettings = new tk2dCameraSettings();

	public tk2dCameraSettings CameraSettings
	{
		get { return cameraSettings; }
	}

	public Camera ScreenCamera
	{
		get { return GetComponent<Camera>(); }
	}
}

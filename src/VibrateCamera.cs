using UnityEngine;

/// <summary>
/// Camera shake state; CameraController pans with one finger only while the camera is not shaking.
/// </summary>
public class VibrateCamera : MonoBehaviour
{
	public bool isVibrate;
}

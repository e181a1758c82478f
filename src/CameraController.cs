using UnityEngine;

/// <summary>
/// On the main camera: its blur effect is on while aiming.
/// </summary>
public class CameraController:MonoBehaviour
{
	public void enableBlur (bool enable)
	{
		GetComponent<BlurEffect>().enabled=enable;
	}
}

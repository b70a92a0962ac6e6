/*
 * Turns on depth-texture rendering for the attached camera when it starts.
 */
using UnityEngine;

[RequireComponent(typeof (Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
	private void Start()
	{
		Set();
	}
	private void Set()
	{
		// Leaves any depth mode already set untouched.
		if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
		{
			GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
		}
	}
}

/*
 * Pushes this component's fog settings into the global RenderSettings on Start and again each time
 * the component is enabled.
 */
using UnityEngine;

public class CameraFog : MonoBehaviour
{

	public bool FogEnabled;

	public float FogDensity = 0.003f;

	public Color FogColor = Color.white;

	private void Start()
	{
		if(FogEnabled)
		{
			RenderSettings.fogMode = FogMode.Exponential;
			RenderSettings.fogDensity = FogDensity;
			RenderSettings.fogColor = FogColor;
		}

		// Fog is toggled either way; mode, density and colour change only when fog is enabled.
		RenderSettings.fog = FogEnabled;
	}

	void OnEnable()
	{
		if(FogEnabled)
		{
			RenderSettings.fogMode = FogMode.Exponential;
			RenderSettings.fogDensity = FogDensity;
			RenderSettings.fogColor = FogColor;
		}

		RenderSettings.fog = FogEnabled;
	}
}

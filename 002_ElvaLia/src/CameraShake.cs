/*
 * Jitters a transform's local position for shakeDuration seconds after the component is enabled,
 * then restores the position and disables itself, so enabling it again starts a new shake.
 */
using UnityEngine;

namespace ElvaLia
{
	public class CameraShake : MonoBehaviour
	{

		public Transform camTransform;
		public float shakeDuration = 0.1f;
		public float shakeAmount = 0.7f;

		Vector3 originalPos;
		float TimeCounter;

		void Awake()
		{
			if (camTransform == null)
			{
				camTransform = GetComponent(typeof(Transform)) as Transform;
			}
		}

		void OnEnable()
		{
			originalPos = camTransform.localPosition;
			TimeCounter = shakeDuration;
		}

		void Update()
		{
			if (TimeCounter > 0)
			{
				// Each frame offsets from the saved position by a random point within radius
				// shakeAmount, so the shake never drifts.
				camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
				TimeCounter -= Time.deltaTime;
			}
			else
			{
				TimeCounter = 0f;
				camTransform.localPosition = originalPos;
				GetComponent<CameraShake>().enabled = false;
			}
		}
	}
}

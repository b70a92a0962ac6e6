using System;
using UnityEngine;

namespace ElmeNex
{
	/// <summary>
	/// An object with several levels of detail: LODLevels[0] is the most detailed, and level i is
	/// used while the main camera is no farther than LODDistances[i] (beyond the last distance, the
	/// last level). Each step of performance priority above Low drops one more level of detail.
	/// Elements announce themselves to the LOD manager when enabled and disabled.
	/// </summary>
	public class LODElement : MonoBehaviour, IComparable
	{
		public string Id;

		public GameObject[] LODLevels;

		public float[] LODDistances;

		protected int CurrentLODIndex = -1;

		protected PerformancePriority CurrentPriority = PerformancePriority.Low;

		public static event Action<LODElement> OnLODElementEnabled;
		public static event Action<LODElement> OnLODElementDisabled;

		protected virtual void OnEnable()
		{
			if (OnLODElementEnabled != null)
			{
				OnLODElementEnabled(this);
			}
		}

		protected virtual void OnDisable()
		{
			if (OnLODElementDisabled != null)
			{
				OnLODElementDisabled(this);
			}
		}

		/// <summary>
		/// Shows only the correct level. True when the level changed (and objects were switched).
		/// </summary>
		public virtual bool ApplyCorrectLOD()
		{
			int index = GetCorrectLODIndex();
			bool changed = index != CurrentLODIndex;

			if (changed)
			{
				CurrentLODIndex = index;
				if (LODLevels != null)
				{
					for (int i = 0; i < LODLevels.Length; i++)
					{
						if (LODLevels[i] != null)
						{
							LODLevels[i].SetActive(i == index);
						}
					}
				}
			}

			return changed;
		}

		/// <summary>
		/// Level for the camera distance, lowered by the current priority; 0 without levels.
		/// </summary>
		public virtual int GetCorrectLODIndex()
		{
			int count = LODLevels != null ? LODLevels.Length : 0;
			if (count == 0)
			{
				return 0;
			}

			float distance = GetCameraDistance();
			int index = 0;
			int distances = LODDistances != null ? LODDistances.Length : 0;
			while (index < distances && index < count - 1 && distance > LODDistances[index])
			{
				index++;
			}

			return Mathf.Min(index + (int)CurrentPriority, count - 1);
		}

		/// <summary>
		/// Keeps the priority; it takes effect at the next ApplyCorrectLOD.
		/// </summary>
		public virtual void ApplyPriority(PerformancePriority priority)
		{
			CurrentPriority = priority;
		}

		/// <summary>
		/// Nearer elements sort first, so they are updated first.
		/// </summary>
		public int CompareTo(object other)
		{
			LODElement element = other as LODElement;
			if (element == null)
			{
				return -1;
			}
			return GetCameraDistance().CompareTo(element.GetCameraDistance());
		}

		protected virtual float GetCameraDistance()
		{
			Camera camera = Camera.main;
			return camera != null ? Vector3.Distance(camera.transform.position, transform.position) : 0f;
		}
	}
}

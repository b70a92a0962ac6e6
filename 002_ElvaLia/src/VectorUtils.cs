using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Classifies a direction (a hit normal, for example) along the world axes. The offset is the
	/// tolerance: a unit vector counts as pointing along an axis when its component on that axis is
	/// at least 1 - offset.
	/// </summary>
	public static class VectorUtils
	{
		/// <summary>
		/// Up or Down when the vector is vertical within offset; otherwise the larger horizontal
		/// component decides: x gives Right/Left, z gives Front/Back. A zero vector gives Front.
		/// </summary>
		public static VectorDirection GetVectorDirection(Vector3 vector, float offset)
		{
			Vector3 direction = vector.normalized;
			VectorDirection result = VectorDirection.Front;

			if (direction.IsUp(offset))
			{
				result = VectorDirection.Up;
			}
			else if (direction.y <= -(1f - offset))
			{
				result = VectorDirection.Down;
			}
			else if (Mathf.Abs(direction.x) > Mathf.Abs(direction.z))
			{
				result = direction.x > 0 ? VectorDirection.Right : VectorDirection.Left;
			}
			else if (direction.z < 0)
			{
				result = VectorDirection.Back;
			}

			return result;
		}

		/// <summary>
		/// True when the vector points sideways (along x) within offset.
		/// </summary>
		public static bool IsLateral(this Vector3 vector, float offset)
		{
			return Mathf.Abs(vector.normalized.x) >= 1f - offset - 0.0001f;
		}

		/// <summary>
		/// True when the vector points up within offset.
		/// </summary>
		public static bool IsUp(this Vector3 vector, float offset)
		{
			return vector.normalized.y >= 1f - offset - 0.0001f;
		}
	}
}

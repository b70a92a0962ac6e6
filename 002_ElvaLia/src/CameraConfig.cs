using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Offset added to the follow camera while this character is in use.
	/// </summary>
	[Serializable]
	public class CameraConfig
	{
		public Vector3 AddedOffset = Vector3.zero;
	}
}

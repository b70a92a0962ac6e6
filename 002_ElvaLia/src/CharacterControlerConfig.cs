using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Shape given to the player's CharacterController while this character is in use.
	/// </summary>
	[Serializable]
	public class CharacterControlerConfig
	{
		public Vector3 Center = new Vector3(0f, 1f, 0f);

		public float Height = 2f;

		public float Radious = 0.5f;
	}
}

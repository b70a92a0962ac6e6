using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	/// <summary>
	/// Eltanix follow target.
	/// </summary>
	public class Ben10FollowTarget : FollowTarget
	{
	}
}

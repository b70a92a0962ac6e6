/*
 * Holds a collision config and a flag saying whether filters apply it.
 */
using UnityEngine;

namespace ElvaLia
{	
	public class ModuleObjectFilterConfig : MonoBehaviour
	{
		#region fields
		
		public bool ApplyNewCollisionConfig;
		public CollisionConfig CollisionConfig;
		#endregion
	}
}

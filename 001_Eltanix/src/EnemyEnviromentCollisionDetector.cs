/*
 * On any collision, deals one damage to the other object if it is destructible, and one damage to
 * its own assigned Object.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;
	
	public class EnemyEnviromentCollisionDetector : MonoBehaviour {
		
		public DestructibleObject Object;
		
		
		private void OnCollisionEnter(Collision col)
		{
			if(col.gameObject.GetComponent<DestructibleObject>()!=null)
			{
				col.gameObject.GetComponent<DestructibleObject>().GetHurt(1,true);
			}
			Object.GetHurt(1,true);
		}
		
	}
}

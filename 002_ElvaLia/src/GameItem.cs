/*
 * Spawned item behaviour that starts its effect on the player character as soon as it is
 * initialized. It ends the effect and destroys its own object when disabled.
 */
using UnityEngine;
using ElmeNex;

namespace ElvaLia
{
	public class GameItem : MonoBehaviour
	{
		//********************************ACTIVE INSPECTOR VARIABLES********************************
		public string Id;
		
		//********************************PROTECTED VARIABLES********************************	
		protected ItemData Data;
		public bool isActive;
		
		//********************************PUBLIC FUNCTIONS********************************	
		public virtual void Init ()
		{
			// Data is looked up by the Inspector Id and may be null; the effect starts regardless.
			Data = ItemsManager.Instance.GetItem (Id);
			UseItem ();
		}
		
		public virtual void UseItem ()
		{
			GameManager.Instance.CharacterManager.GameCharacterInstance.StartItemEffect (this);
		}
		
		public virtual void DisableItemEffect ()
		{
			GameManager.Instance.CharacterManager.GameCharacterInstance.EndItemEffect (this);
			Destroy (this.gameObject);
		}
		
	}
}

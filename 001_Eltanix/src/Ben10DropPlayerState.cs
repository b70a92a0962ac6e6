/*
 * Drop state that adds nothing to the inherited DropPlayerState behaviour.
 */
using UnityEngine;

namespace Eltanix
{
	using ElvaLia;

	public class Ben10DropPlayerState : DropPlayerState
	{
        public Ben10DropPlayerState()
        {
        
        }
	}
}

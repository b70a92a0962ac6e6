/*
 * Extends the player state config with flags and a character id list that the Eltanix state
 * factory reads when choosing among states.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix {
	public class Ben10PlayerStateConfig : PlayerStateConfig 
	{
		public bool UseWithSkill;
		public bool UseOnlyWithFixedCharacters;
		public List<string> FixedCharacterIdList = new List<string>();

	}
}

using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// Characters.
	/// </summary>
	public class Characters : MonoBehaviour
	{
		/// <summary>
		/// Source list for CharacterManager.SaveCharacterData(Characters); null entries are skipped
		/// there.
		/// </summary>
		[HideInInspector] public List<Character> CharactersList; /**< List of Characters */
	}	
}

/*
 * Singleton lookup from character id to avatar data. Init builds a dictionary from AvatarsData
 * once, or again when forced, and lookups before Init return null. GetAvatar goes from the id
 * lookup to the data's sprite choice.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Eltanix
{
	public class CharacterAvatarManager : Singleton<CharacterAvatarManager> 
	{
		public List<CharacterAvatarData> AvatarsData;

		protected Dictionary<string, CharacterAvatarData> Avatars;


		public bool IsInitialized
		{
			get; protected set;
		}

		public void Init (bool forceInit = false)
		{
			if (!IsInitialized || forceInit)
			{
				IsInitialized = true;

				LoadAvatars();
			}
		}

		protected void LoadAvatars()
		{
			if (Avatars == null)
			{
				Avatars = new Dictionary<string, CharacterAvatarData>();
			}

			Avatars.Clear();

			if (AvatarsData != null && AvatarsData.Count > 0)
			{
				foreach(CharacterAvatarData char_data in AvatarsData)
				{
					if (char_data != null && !string.IsNullOrEmpty(char_data.CharacterId))
					{
						// Indexer assignment means a duplicate id keeps the later entry instead of
						// throwing.
						Avatars[char_data.CharacterId] = char_data;
					}
				}
			}
		}

		public CharacterAvatarData GetAvatarsData(string characterId)
		{
			CharacterAvatarData ret = null;

			// A null, empty or unknown id returns null instead of throwing.
			if (!string.IsNullOrEmpty(characterId) && Avatars != null && Avatars.ContainsKey(characterId))
			{
				ret = Avatars[characterId];
			}

			return ret;
		}

		public Sprite GetAvatar(string characterId, CharacterAvatarType avatarType)
		{
			Sprite ret = null;

			CharacterAvatarData char_data = GetAvatarsData(characterId);

			if (char_data != null)
			{
				ret = char_data.GetSprite(avatarType);
			}

			return ret;
		}
	}
}

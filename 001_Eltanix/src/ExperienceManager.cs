/*
 * Tracks experience per character by listening to score updates while the component is enabled. On
 * each update, the score gained since the previous update is credited to the character currently
 * being played, plus a bonus based on ExperienceItemPercentage. Init takes the current score as
 * the new baseline and empties the table. Totals are read back by character id.
 */
namespace Eltanix
{
	using System.Collections.Generic;
	using UnityEngine;
	using ElvaLia;


	/// <summary>
	/// Experience manager.
	/// </summary>
	public class ExperienceManager : Singleton<ExperienceManager> 
	{
		#region Public attributes

		public float LastScore{ get; protected set; }		
		#endregion
		#region Protected attributes
		
		protected Dictionary<string, float> Scores;
		protected float ExperienceItemPercentage;
		#endregion
		
		#region Constructors

		#endregion
		
		#region Public methods

		/// <summary>
		/// Initializes the character scores.
		/// </summary>
		public virtual void Init(bool forceLoad = false)
		{
			LastScore = Ben10GameManager.Instance.ScoreManager.Score;
			Scores = new Dictionary<string, float>();
		}

		#endregion
		
		#region Protected methods
		
		protected virtual void OnEnable()
		{
			BindEvents();
		}
		
		protected virtual void OnDisable()
		{
			UnBindEvents();
		}
		
		public virtual float GetCharacterScore(string characterId)
		{
			float result = 0;
			// An empty, unknown or untracked id returns 0 and logs a warning instead of throwing.
			if (!string.IsNullOrEmpty(characterId) && Scores != null && Scores.ContainsKey(characterId))
			{
				result = Scores[characterId];
			}
			else
			{
				ElvaLia.Debug.LogWarning("[ExperienceManager] Invalid Scores or characterId: " + characterId);
			}
			return result;
		}
		
		public virtual Dictionary<string, float> GetCharactersScore(List<string> characterIds)
		{
			var values = new Dictionary<string, float>();
			if (characterIds != null && characterIds.Count > 0)
			{
				foreach (var id in characterIds)
				{
					if (!string.IsNullOrEmpty(id))
					{
						// Duplicate ids collapse into one entry, and empty ids are skipped.
						values[id] = GetCharacterScore(id);
					}
				}
			}
			else
			{
				ElvaLia.Debug.LogWarning("[ExperienceManager] Invalid Character Id list.");
			}
			return values;
		}
		
		protected virtual void BindEvents()
		{
			ScoreManager.OnScoreUpdated += ScoreManager_OnScoreUpdated;
		}
		
		protected virtual void UnBindEvents()
		{
			ScoreManager.OnScoreUpdated -= ScoreManager_OnScoreUpdated;
		}
		
		protected virtual void ScoreManager_OnScoreUpdated(float newScore)
		{
			// For example, LastScore 100 and newScore 130 credit 30 to the current character
			// before the bonus is added.
			float scoreToAdd = newScore - LastScore;
			string characterId = Ben10GameManager.Instance.PlayerManager.PlayerController.CurrentCharacter.Id;
			
			AddScoreToCharacter(characterId, scoreToAdd);
			
			LastScore = newScore;
		}
		
		protected virtual void AddScoreToCharacter(string characterId, float scoreToAdd)
		{
			// Scores is created here if Init has not run, so gains that arrive early are still
			// recorded.
			if (Scores == null)
			{
				Scores = new Dictionary<string, float>();
			}
			
			float actualScore = 0;
			if (Scores.ContainsKey(characterId))
			{
				actualScore = Scores[characterId];
			}
			
			// For example, a gain of 30 with a percentage of 0.2 adds 6 extra, for 36 in total.
			// The bonus stays 0 until SetExperienceItemPrecentage is called.
			float extraExp = scoreToAdd * ExperienceItemPercentage;
			float totalExpToAdd = scoreToAdd + extraExp;
			
			Scores[characterId] = actualScore + totalExpToAdd;
		}
		
		public virtual void SetExperienceItemPrecentage(float percentage)
		{
			ExperienceItemPercentage = percentage;
		}

		#endregion
	}
}

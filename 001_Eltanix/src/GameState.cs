namespace Eltanix 
{
	/// <summary>
	/// Current and previous player data. Both are null until they are assigned, and Reset nulls
	/// them again.
	/// </summary>
	public class GameState
	{
		#region Data

		public Ben10PlayerData CurrentPlayerData;
		public Ben10PlayerData PreviousPlayerData;

		#endregion

		#region Constructors

		public GameState ()
		{
			Init ();
		}

		#endregion

		#region Init

		/// <summary>
		/// Init the instance.
		/// </summary>
		public virtual void Init ()
		{
			CurrentPlayerData = null;
			PreviousPlayerData = null;
		}

		/// <summary>
		/// Reset the instance.
		/// </summary>
		public virtual void Reset ()
		{
			Init ();
		}

		#endregion
	}
}

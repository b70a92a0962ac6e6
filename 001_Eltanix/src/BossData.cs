namespace Eltanix
{
	/// <summary>
	/// Tuning and live counters of a boss: lives left, shots per phase and the speeds its states move it with.
	/// </summary>
	[System.Serializable]
	public class BossData
	{
		public int Lives = 3;
		public int ShootsOnGround = 1;
		public int ShootsOnAir = 1;
		public float GoBackSpeed = 10f;
		public float GoUpHeight = 8f;
		public float LandingVelocity = 8f;
		public float ChangeLaneSpeed = 6f;
	}
}

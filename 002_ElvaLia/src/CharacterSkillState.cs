namespace ElvaLia
{
	/// <summary>
	/// Skill cycle: NotReady, Ready, Using (the skill is active), Freeze (cooldown), then Ready.
	/// </summary>
	public enum CharacterSkillState
	{
		NotReady,
		Ready,
		Using,
		Freeze
	}
}

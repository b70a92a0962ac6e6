namespace ElvaLia
{
	/// <summary>
	/// Kind of a character's special skill, set on the skill component.
	/// </summary>
	public enum CharacterSkillType
	{
		None
	}
}

using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Attacks a character can do and the skill flags; speeds in units per second, distances in
	/// units.
	/// </summary>
	[Serializable]
	public class AttackConfig
	{
		public bool JumpAttack = false;

		public bool MoveAttack = false;

		public bool RollAttack = false;

		public bool DropAttack = false;

		public bool AvoidAttack = false;

		public bool CanDoSkill = false;

		/// <summary>
		/// Set at run time while the skill can be used.
		/// </summary>
		public bool IsSkillAvailable = false;

		/// <summary>
		/// Blends the attack animation layer over the running one.
		/// </summary>
		public bool CombileLayers = false;

		public float AttackSpeed = 15f;

		public float RollAttackSpeed = 15f;

		public float RollAttackDistance = 8f;

		public AnimationCurve MoveAttackCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

		/// <summary>
		/// Projectile prefab name, under the skill's projectiles path.
		/// </summary>
		public string ProjectilePath = string.Empty;
	}
}

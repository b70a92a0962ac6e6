/*
 * Timed shooting skill that, while in use, scans a box around the player every frame and fires one
 * projectile at each enemy not yet shot during the current use. Each batch of new targets is
 * handled by a coroutine that turns the head and right hand toward the target through IK, waits,
 * shoots, and pauses before the next target. While the skill is in use, the character's matching
 * material is tinted and can pulse its alpha; returning to the Ready state restores the original
 * values.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ElvaLia;

namespace Eltanix
{
	public class ShootTimeCharacterSkill : ShootCharacterSkill
	{
		#region Protected members -------------------------------------------------------
		
		protected const string DEFAULT_MATERIAL_NAME = "Shader Forge/shd_halflambert";
		
		protected const string MATERIAL_COLOR_PARAM_NAME = "_hitcolor";
		protected const string MATERIAL_ALPHA_PARAM_NAME = "_hit";
		
		/// <summary>
		/// Enemies already shot at during the current use; cleared on each UseAction, so an enemy
		/// is shot at most once per activation.
		/// </summary>
		protected List<ModuleObject> Targets;
		
		protected float OriginalMaterialColorAlpha;
		protected float CurrentSkillMaterialColorAlpha;
		protected bool IsGlowingUp;
		
		protected Animator animator;
		protected AimInfo TargetAimInfo;
		
		protected UnityEngine.Color OriginalMaterialColor = Color.white;
		
		#endregion
		
		#region Inspector Configurable Members ----------------------------------------------------------------
		
		[Header("Shoots Config")]
		
		public float TimeToAim = 0.5f;
		public float TimeBetweenShoots = 0.1f;
		
		public List<Transform> ShootSourceTransforms;
		
		/// <summary>
		/// 	The range rect extents.
		/// </summary>
		public Vector3 ShootRangeRectExtents = Vector3.zero;
		/// <summary>
		/// Offset of the box center from the player's position; the box moves with the player
		/// because it is recomputed every frame.
		/// </summary>
		public Vector3 ShootRangeRectCenter = Vector3.zero;
		
		#region Skill Material Tweaks ------------------------------------------------------------
		
		[Header("Skill Material Tweaks")]
		
		public string SkillMaterialName = DEFAULT_MATERIAL_NAME;
		
		public Color SkillMaterialColor = Color.red;
		public float SkillMaterialColorAlpha = 0.5f;
		public bool GlowSkillMaterial = true;
		
		#endregion
		
		#endregion
		
		#region Public methods ------------------------------------------------------------
		
		
		/// <summary>
		/// Targets, the animator and the shoot sources are set before base.Init, which loads the
		/// projectile prefab and the enemy detector that ShootActions relies on.
		/// </summary>
		public override void Init() 
		{
			Targets = new List<ModuleObject>();
			
			animator = GameObjectUtils.GetComponentInHierarchy<Animator>(gameObject, true, true);
			
			SetShootSourceTransforms();
			
			base.Init();
		}
		#endregion
		
		#region CharacterSkillAction members
		/// <summary>
		///    Uses a skill if it is available and it is not curently active.
		/// </summary>
		protected override void UseAction()
		{
			// The base UseAction is not called, so no single delayed shot is fired; shots come
			// only from ShootActions during UpdateAction.
			if(Targets == null)
			{
				Targets = new List<ModuleObject>();
			}
			else
			{
				Targets.Clear();
			}
			
			SetSkillActive(true);
		}
		
		protected override void StartState(CharacterSkillState state)
		{
			base.StartState(state);
			
			if(state == CharacterSkillState.Ready)
			{
				SetSkillActive(false);
			}
		}
		
		protected override void UpdateAction(float deltaTime)
		{
			base.UpdateAction(deltaTime);
			
			ShootActions();
			
			if(CurrentState == CharacterSkillState.Using && GlowSkillMaterial)
			{
				GlowSkillMaterialActions(deltaTime);
			}
		}
		
		/// <summary>
		/// The look-at and right-hand IK weights are set to full only while TargetAimInfo has a
		/// target. Clearing TargetAimInfo drops them to zero, and a TargetAimInfo whose target is
		/// gone leaves the previous weights in place.
		/// </summary>
		public virtual void AnimatorIK()
		{
		    if(animator)
			{
				if(TargetAimInfo != null)
				{
					if(TargetAimInfo.Target != null)
					{
						animator.SetLookAtWeight(1f);
						animator.SetLookAtPosition(TargetAimInfo.Target.position);
						
						animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
						animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1f);
						animator.SetIKPosition(AvatarIKGoal.RightHand, TargetAimInfo.Target.position);
						animator.SetIKRotation(AvatarIKGoal.RightHand, TargetAimInfo.Target.rotation);
				    }
				}
				else
				{
					animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0f);
					animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0f);
					animator.SetLookAtWeight(0f);
				}
			}
		}
		#endregion
		
		#region Class Helper Methods ---------------------------------------
		
		protected void EnableIK(AimInfo aimInfo)
		{
			TargetAimInfo = aimInfo;
		}
		
		protected void DisableIK()
		{
			TargetAimInfo = null;
		}
		
		protected virtual void SetShootSourceTransforms()
		{
			// Every object tagged ShootSource is appended to the inspector list, so calling Init
			// again adds the same transforms again; only the first entry is used for aiming.
			GameObject[] shootSources = GameObject.FindGameObjectsWithTag("ShootSource");
			
			if(shootSources.Length > 0)
			{
				foreach(GameObject shootSource in shootSources)
				{
					ShootSourceTransforms.Add(shootSource.gameObject.transform);
				}
			}
		}
		
		protected virtual void ShootActions()
		{
			if(IsActive && !IsReady && CurrentState == CharacterSkillState.Using && EnemyDetector != null)
			{
				List<ModuleObject> enemiesInRectArea = EnemyDetector.EnemiesInArea<ModuleObject>(ShootRangeRectExtents, (Singleton<PlayerManager>.Instance.PlayerController.transform.position + this.ShootRangeRectCenter) , "Enemy");
				
				if(enemiesInRectArea != null && ProjectilePrefab != null && enemiesInRectArea.Count > 0)
				{
					List<ModuleObject> newTargets = new List<ModuleObject>();
					
					foreach(ModuleObject moduleObject in enemiesInRectArea)
					{
						// New enemies are added to Targets at once, so the next frame's scan does
						// not queue them again while their shot is still pending.
						if(moduleObject != null && !Targets.Contains(moduleObject))
						{
							newTargets.Add(moduleObject);
							Targets.Add(moduleObject);
						}
					}
					
					if(newTargets != null && newTargets.Count > 0)
					{
						// Coroutines started on different frames run side by side and share
						// TargetAimInfo, so the IK follows whichever target was set last.
						StartCoroutine(ShootToTargets(newTargets));
					}
				}
			}
		}
		
		protected IEnumerator ShootToTargets(List<ModuleObject> targets)
		{
			if(targets != null && targets.Count > 0)
			{
				foreach(ModuleObject target in targets)
				{
					AimInfo aimInfo = AimTarget(target);
					
					// Each target takes TimeToAim plus TimeBetweenShoots, 0.5 + 0.1 = 0.6 seconds
					// with the defaults, so three targets take about 1.8 seconds.
					yield return StartCoroutine(AimTargetCoroutine(aimInfo));
					
					Vector3 targetPosition = target.transform.position + new Vector3(1.5f, 0.5f, 1.5f);
					
					ShootProjectile(aimInfo.ShotSourceTransform.position, targetPosition);
					
					yield return new WaitForSeconds(TimeBetweenShoots);
					
					DisableIK();
				}
			}
			
			yield return null;
		}
		
		protected virtual AimInfo AimTarget(ModuleObject target)
		{
			AimInfo aimInfo = new AimInfo();
			
			// The pivot is 1 unit above the player, and ShotPosition lies 1 unit from it toward
			// the target: a player at the origin and a target at (0, 1, 5) give pivot (0, 1, 0)
			// and ShotPosition (0, 1, 1).
			Vector3 characterPivot = PlayerController.transform.position + Vector3.up;
			
			Vector3 shotVector = target.transform.position - characterPivot;
			Vector3 shotDirection = shotVector.normalized;
			
			float distanceFromCharacter = 1;
			
			aimInfo.ShotPosition = characterPivot + (shotDirection * distanceFromCharacter);
			
			if(ShootSourceTransforms != null && ShootSourceTransforms.Count > 0)
			{
				aimInfo.ShotSourceTransform = ShootSourceTransforms[0];
			}
			
			aimInfo.Target = target.transform;
			
			return aimInfo;
		}
		
		protected IEnumerator AimTargetCoroutine(AimInfo aimInfo)
		{
			EnableIK(aimInfo);			
			
			yield return new WaitForSeconds(TimeToAim);
			
			yield return null;
		}
		
		protected class AimInfo
		{
			public Transform ShotSourceTransform;
			public Vector3 ShotPosition;
			public Transform Target;
			
			public AimInfo()
			{
				ShotPosition = Vector3.zero;
			}
		}

		#region Skill Material Tweaks --------------------------------------------------------------------
		
		protected void SetSkillActive(bool active)
		{
			if(PlayerController.ActiveStates.Count > 0)
			{
				PlayerController.ChangeState((int)Ben10PlayerStateEnum.Run);
			}
			
			CurrentSkillMaterialColorAlpha = 0;
			// Both entering and leaving skill mode restart the glow from zero alpha, rising.
			IsGlowingUp = true;
			
			SetMaterialInSkillMode(active);
		}
		
		protected virtual void SetMaterialInSkillMode(bool skillModeOn)
		{
			Material currentMaterial = GetSkillMaterial();
			
			if(currentMaterial != null)
			{
				if(skillModeOn)
				{
					currentMaterial.SetFloat(MATERIAL_ALPHA_PARAM_NAME, GlowSkillMaterial ? CurrentSkillMaterialColorAlpha : SkillMaterialColorAlpha);
					currentMaterial.SetColor(MATERIAL_COLOR_PARAM_NAME, SkillMaterialColor);
				}
				else
				{
					currentMaterial.SetFloat(MATERIAL_ALPHA_PARAM_NAME, OriginalMaterialColorAlpha);
					currentMaterial.SetColor(MATERIAL_COLOR_PARAM_NAME, OriginalMaterialColor);
				}
			}
		}
		
		protected virtual Material GetSkillMaterial()
		{
			Material skillMaterial = null;
			
			if(!string.IsNullOrEmpty(SkillMaterialName))
			{
				// Renderer.materials returns this renderer's own material instances, so the tint
				// does not alter the shared asset; the first material whose shader name equals
				// SkillMaterialName is used.
				Material[] characterMaterials = ((Ben10PlayerController)PlayerController).CurrentCharacter.GetComponentInChildren<SkinnedMeshRenderer>().materials;
				
				if(characterMaterials != null && characterMaterials.Length > 0)
				{
					foreach(Material material in characterMaterials)
					{
						if(material != null && material.shader != null && material.shader.name == SkillMaterialName)
						{
							skillMaterial = material;
							break;
						}
					}
				}
			}
			
			return skillMaterial;
		}
		
		/// <summary>
		/// The alpha moves between 0 and SkillMaterialColorAlpha at 1 unit per second: with 0.5 it
		/// rises for 0.5 s and falls for 0.5 s. A target alpha of 0 or less keeps it at 0.
		/// </summary>
		protected virtual void GlowSkillMaterialActions(float deltaTime)
		{
			if(IsGlowingUp && CurrentSkillMaterialColorAlpha < SkillMaterialColorAlpha)
			{
				CurrentSkillMaterialColorAlpha += deltaTime;
				
				if(CurrentSkillMaterialColorAlpha >= SkillMaterialColorAlpha)
				{
					CurrentSkillMaterialColorAlpha = SkillMaterialColorAlpha;
					IsGlowingUp = false;
				}
			}
			else if(!IsGlowingUp && CurrentSkillMaterialColorAlpha > 0)
			{
				CurrentSkillMaterialColorAlpha -= deltaTime;
				
				if(CurrentSkillMaterialColorAlpha <= 0)
				{
					CurrentSkillMaterialColorAlpha = 0;
					IsGlowingUp = true;
				}
			}
			
			SetMaterialInSkillMode(true);
		}
		
		#endregion

		#endregion
	}
}

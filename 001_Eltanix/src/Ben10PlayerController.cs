/*
 * Extends the player controller with character transformations, invulnerability flashing on a
 * material, filtering of taps by screen margins, and tracking of active boosters. Init finds the
 * TransformationManager and combo controller and records the material's original look. It
 * subscribes ChangeCharacter to the transformation-start event, while BindEvents adds
 * BackToMainCharacter for the transformation end and UnBindEvents removes both. While
 * invulnerable, each coroutine tick moves a glow alpha up and down on the character material, and
 * every state change and the end of invulnerability restore the recorded values.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaLia;
using System;

namespace Eltanix
{
    public class Ben10PlayerController : PlayerController
    {
        /// <summary>
        /// Event raised when a booster has been deactivated, and no other aditional animation is needed
        /// </summary>
        public static event Action<string, bool> OnBoosterDeactivated;
        /// <summary>
        /// Shader name matched by default, plus the two shader properties written to tint the
        /// character and set the strength of the tint.
        /// </summary>
        protected const string DEFAULT_MATERIAL_NAME = "Shader Forge/shd_halflambert";
        protected const string MATERIAL_COLOR_PARAM_NAME = "_hitcolor";
        protected const string MATERIAL_ALPHA_PARAM_NAME = "_hit";
        public ParticleSystem StepsEffect;
        public Ben10EnemyDetector EnemyDetector;
        public TransformationManager TransformationManager;
        public Ben10ComboController ComboController;
        public GameObject OmnitrixModel;

        [Header("Invulnerability Material Tweaks")]
        public string InvulnerabilityMaterialName = DEFAULT_MATERIAL_NAME;
        public Color InvulnerabilityMaterialColor = Color.red;
        public float InvulnerabilityMaterialColorAlpha = 0.5f;
        public bool GlowInvulnerabilityMaterial = true;

        /// <summary>
        /// Read from the material in Init and written back whenever the material is restored.
        /// </summary>
        protected Color OriginalMaterialColor = Color.white;
        protected float OriginalMaterialColorAlpha = 0.0f;
        protected float CurrentInvulnerabilityColorAlpha = 0f;
        protected bool IsGlowingUp = true;

        /// <summary>
        /// Fractions of Screen.height cut off at the top and bottom of the screen when taps are
        /// checked in SingleTap.
        /// </summary>
        public bool UseTapMargins = true;
        public float TapMarginTop = 0.1f;
        public float TapMarginBottom = 0.2f;

        public bool OnlyEnglishVO = true;

        public bool RestoreInputsWhenUnpaused = true;

        /// <summary>
        /// Ids are added by AddActiveBooster; the only id this class removes is "Shield", in
        /// GetHurt.
        /// </summary>
        protected List<string> ActiveBoosters = new List<string>();

        public bool ShowInvulnerableEffect = true;

        public override void Init(bool forceInit = false)
        {
            // Later calls do nothing unless forceInit is set, so lookups and the event
            // subscription happen once per normal init.
            if (!IsInitialized || forceInit)
            {
                base.Init(forceInit);

                IsInitialized = true;
                TransformationManager = gameObject.GetComponentInHierarchy<TransformationManager>();
                ComboController = gameObject.GetComponentInHierarchy<Ben10ComboController>();

                if (TransformationManager != null)
                {
                    TransformationManager.Init();
                }
                else
                {
                    Debug.LogError("[Ben10PlayerController] There is no TransformationManager inside PlayerController");
                }

                if (ComboController != null)
                {
                    ComboController.Init();
                }
                else
                {
                    Debug.LogError("[Ben10PlayerController] There is no ComboController inside PlayerController");
                }

                // The material is taken from CurrentCharacter, so this step expects the base Init
                // to have left a character with a SkinnedMeshRenderer in its children.
                Material invulnerabilityMaterial = GetInvulnerabilityMaterial();
                if (invulnerabilityMaterial != null)
                {
                    OriginalMaterialColor = invulnerabilityMaterial.GetColor(MATERIAL_COLOR_PARAM_NAME);
                    OriginalMaterialColorAlpha = invulnerabilityMaterial.GetFloat(MATERIAL_ALPHA_PARAM_NAME);
                }

                // This subscription is made here and not in BindEvents, so once UnBindEvents has
                // removed it, a later BindEvents does not add it back.
                global::Eltanix.TransformationManager.OnTransformationStart += ChangeCharacter;

            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void BindEvents()
        {
            global::Eltanix.TransformationManager.OnTransformationEnds += BackToMainCharacter;
            base.BindEvents();
        }

        protected override void UnBindEvents()
        {
            base.UnBindEvents();
            global::Eltanix.TransformationManager.OnTransformationStart -= ChangeCharacter;
            global::Eltanix.TransformationManager.OnTransformationEnds -= BackToMainCharacter;
        }

        /// <summary>
        /// A copy of the given character is created, so the passed object itself is never
        /// reparented or activated. A null argument does nothing.
        /// </summary>
        public override void ChangeCharacter(GameCharacter _newCharacter)
        {
            if (_newCharacter != null)
            {
                GameCharacter tempCharacter = GameObject.Instantiate(_newCharacter);
                tempCharacter.gameObject.SetActive(true);
                // Passing false keeps the local transform, so the copy is then placed at a fixed
                // local offset (0, -0.28, 0) under the player.
                tempCharacter.transform.SetParent(transform, false);
                tempCharacter.transform.localPosition = new Vector3(0, -0.28f, 0);
                CurrentCharacter = tempCharacter;
                base.ChangeCharacter(CurrentCharacter);

                if (CurrentCharacter is Ben10GameCharacter)
                {
                    ((Ben10GameCharacter)CurrentCharacter).PlayCalloutSFX();
                }
            }
        }

        /// <summary>
        /// The argument is only used for the callout check; the base call always receives
        /// CurrentCharacter. Camera.main must carry a FollowTarget component.
        /// </summary>
        public override void BackToMainCharacter(GameCharacter _actualAlien)
        {
            Camera.main.gameObject.GetComponent<FollowTarget>().RestorePosition();
            base.BackToMainCharacter(CurrentCharacter);
            if (ShowInvulnerableEffect)
                StartInvulnerableTime();

            if (CurrentCharacter != null && CurrentCharacter is Ben10GameCharacter)
            {
                string currentLevelId = Ben10GameManager.Instance.GetCurrentLevelId();
                // The callout is skipped only when all of these hold: the alien id contains "Ben",
                // the level id is "LVL_0002" and the player is below z 50. At z 40 it is skipped,
                // and at z 60 it plays.
                bool isPlayingBossCustscene = _actualAlien != null && _actualAlien.Id.Contains("Ben") && currentLevelId != null && currentLevelId.Equals("LVL_0002") && transform.position.z < 50.0f;
                if (!isPlayingBossCustscene)
                {
                    ((Ben10GameCharacter)CurrentCharacter).PlayCalloutSFX();
                }
            }
        }

        public override void GetHurt(int Hurt, ModuleObject moduleObject)
        {
            // This id sends the player straight to the Die state and skips base.GetHurt entirely,
            // so a shield is neither checked nor consumed.
            if (moduleObject.Config.Id == "Boss_Hex")
            {
                ChangeState((int)Ben10PlayerStateEnum.Die); // ejecuta animación de hurt grande con empuje contrario

            }
            else
            {

                // The shield is reported as deactivated and its id is removed from ActiveBoosters.
                if (ActiveBoosters.Count > 0 && ActiveBoosters.Contains("Shield") && OnBoosterDeactivated != null)
                {
                    // The removal happens only inside this branch, so with no subscriber to
                    // OnBoosterDeactivated the "Shield" id stays in the list. RemoveAll drops
                    // every copy if the id was added more than once.
                    OnBoosterDeactivated("Shield", false);
                    ActiveBoosters.RemoveAll(id => id == "Shield");
                }
                // Damage is still passed to the base after the shield is cleared.
                base.GetHurt(Hurt, moduleObject);
            }
        }

        public override void Die()
        {
            // While transformed, death is turned into the end of the transformation, requested
            // from the TransformationManager on this same GameObject.
            if (TransformationManager.IsTransfromed)
            {
                gameObject.GetComponent<TransformationManager>().TransformationTimeEnds();
            }
            else
            {
                base.Die();
            }
        }

        public override void DestroyCollidedObject(ModuleObject moduleObject)
        {
            base.DestroyCollidedObject(moduleObject);
            // Objects with the "EnemyProjectile" id are also destroyed, after the base handling
            // has run.
            if (moduleObject.Config.Id == "EnemyProjectile")
            {
                Destroy(moduleObject.gameObject);
            }
        }

        public override void CollisionBehaviour(int receiverType, ControllerColliderHit hit)
        {
            GateModuleObject gateObject = hit.gameObject.GetComponent<GateModuleObject>();
            // ApplyAction runs whenever the hit carries a gate, so any side effect it has happens
            // even when it returns false and the base handling follows.
            if (gateObject != null && gateObject.ApplyAction())
            {
                return;
            }
            else
            {
                base.CollisionBehaviour(receiverType, hit);
            }
        }

        protected override void CheckModuleObject(CollisionData collisionData, PlayerState state)
        {
            base.CheckModuleObject(collisionData, state);

            if (collisionData != null && collisionData.ModuleObject != null && collisionData.ModuleObject.CollisionConfig != null && collisionData.ModuleObject.CollisionConfig is Ben10CollisionConfig)
            {
                Ben10CollisionConfig collisionConfig = (Ben10CollisionConfig)collisionData.ModuleObject.CollisionConfig;
                VectorDirection collisionDirection = collisionData.GetDirection();

                // This applies only to front hits with a RespawnOffsetLane set, where the default
                // action is Destroy or Hurt, or where AdvancedConfig is on and the front action is
                // Destroy or Hurt. A Destroy or Hurt default qualifies even when AdvancedConfig is
                // on.
                if (collisionDirection == VectorDirection.Front && collisionConfig.RespawnOffsetLane != RespawnOffsetLane.None
                    && ((collisionConfig.AdvancedConfig && (collisionConfig.FrontCollisionAction == CollisionAction.Destroy || collisionConfig.FrontCollisionAction == CollisionAction.Hurt)) ||
                        (collisionConfig.DefaultCollisionAction == CollisionAction.Destroy || collisionConfig.DefaultCollisionAction == CollisionAction.Hurt)))
                {
                    // The displacement is applied for every character whose id is not "Eltanix".
                    if (!CurrentCharacter.Id.Equals("Eltanix"))
                    {
                        Debug.LogError("[Ben10PlayerController] Using Respawn Config: " + collisionConfig.RespawnOffsetLane + " -- " + collisionConfig.RespawnOffset);
                        Data.PreviousLane = Data.ActualLane;
                        // The enum's integer value is added as a lane count, and the
                        // CharacterController is then moved by the configured world offset so that
                        // the position matches the new lane.
                        Data.ActualLane += (int)collisionConfig.RespawnOffsetLane;
                        Vector3 displacement = collisionConfig.RespawnOffset;
                        CharacterController.Move(displacement);
                    }
                }
            }
        }

        protected override void CollisionTriggerBehaviour(int collisionReceiverType, CollisionReceiver collisionReceiver)
        {
            // The current character's emitter is used when it has one; otherwise the main
            // character's emitter is used.
            GameCharacter character = MainCharacter;
            if (CurrentCharacter != null && CurrentCharacter.ParticleEmitter != null)
            {
                character = CurrentCharacter;
            }

            if (collisionReceiverType == (int)CollisionReceiver.Type.TRIGGER)
            {
                // Trigger receivers must carry a TriggerModuleObject, which is fired before the
                // coin particle is placed.
                collisionReceiver.gameObject.GetComponent<TriggerModuleObject>().LaunchTrigger();
            }

            // The coin particle is positioned and scaled before the base handling runs.
            CoinPickParticle.transform.position = character.ParticleEmitter.position;
            CoinPickParticle.transform.localScale = character.ParticleEmitter.localScale;
            base.CollisionTriggerBehaviour(collisionReceiverType, collisionReceiver);
        }

        public override void PauseGame(bool pause)
        {
            // Pausing always stops input listening, but unpausing only restores it when
            // RestoreInputsWhenUnpaused is set. The omnitrix is paused or resumed in both cases.
            if (pause)
            {
                DisableListenEvent();
            }
            else if (RestoreInputsWhenUnpaused)
            {
                RestoreListenEvent();
            }
            gameObject.GetComponentInHierarchy<TransformationManager>().PauseOmntrix(pause);
            base.PauseGame(pause);
        }

        #region Invulnerability
        public override void StartInvulnerableTime()
        {
            // The glow restarts from zero and rises, so every invulnerable period begins unlit.
            CurrentInvulnerabilityColorAlpha = 0;
            IsGlowingUp = true;
            base.StartInvulnerableTime();
        }

        protected override void FinishInvulnerableTime()
        {
            base.FinishInvulnerableTime();
            SetInvulnerabilityMaterialAlpha(true);
        }

        protected override void InvulnerableCoroutineActions()
        {
            base.InvulnerableCoroutineActions();
            // With a speed of 3 per second and InvulnerabilityMaterialColorAlpha at 0.5, the alpha
            // climbs from 0 to 0.5 in about a sixth of a second and then falls back. The last step
            // can overshoot either bound by up to one step before the direction flips.
            float step = Time.deltaTime * 3;
            if (IsGlowingUp)
            {
                CurrentInvulnerabilityColorAlpha += step;
                if (CurrentInvulnerabilityColorAlpha >= InvulnerabilityMaterialColorAlpha)
                {
                    IsGlowingUp = false;
                }
            }
            else
            {
                CurrentInvulnerabilityColorAlpha -= step;
                if (CurrentInvulnerabilityColorAlpha <= 0.0f)
                {
                    IsGlowingUp = true;
                }
            }
            SetInvulnerabilityMaterialAlpha(false);
        }
        #endregion

        #region States
        public override void ChangeState(PlayerState fromState, int _newStateId, bool finishCurrentState)
        {
            // The material is restored before each state change, so a state change during
            // invulnerability drops the tint until the next coroutine tick writes it again.
            ChangeInvulnerabilityMaterialAlpha(true);
            base.ChangeState(fromState, _newStateId, finishCurrentState);

            if (CurrentCharacter as Ben10GameCharacter != null)
            {
                ((Ben10GameCharacter)CurrentCharacter).PlaySFXForState(_newStateId);
            }
        }

        #endregion

        #region inputs
        public override void SingleTap(InputEventArgs obj)
        {
            bool tapIsValid = true;
            // A null argument skips the check and is passed on to the base.
            if (obj != null && UseTapMargins)
            {
                float screenHeight = Screen.height;
                float minY = screenHeight * TapMarginBottom;
                // On a 1000-pixel-high screen with bottom 0.2 and top 0.1, minY is 200 and maxY is
                // 900. Taps with y from 200 to 900 inclusive pass, and others are dropped.
                float maxY = screenHeight * (1.0f - TapMarginTop);
                tapIsValid = obj.gesture.Position.y <= maxY && obj.gesture.Position.y >= minY;
            }
            if (tapIsValid)
                base.SingleTap(obj);
        }
        #endregion
        /// <summary>
        /// The shadow belongs to the current character when there is one, otherwise to the main
        /// character.
        /// </summary>
        public virtual void EnableShadow(bool enable)
        {
            GameCharacter character = MainCharacter;
            if (CurrentCharacter != null)
            {
                character = CurrentCharacter;
            }
            if (character.Shadow != null)
            {
                character.Shadow.SetActive(enable);
            }
        }

        /// <summary>
        /// Only forwards to SetInvulnerabilityMaterialAlpha.
        /// </summary>
        protected virtual void ChangeInvulnerabilityMaterialAlpha(bool restore)
        {
            SetInvulnerabilityMaterialAlpha(restore);
        }

        protected virtual void SetInvulnerabilityMaterialAlpha(bool restore)
        {
            Material invulnerabilityMaterial = GetInvulnerabilityMaterial();
            if (invulnerabilityMaterial != null)
            {
                if (!restore)
                {
                    // When GlowInvulnerabilityMaterial is off, the fixed
                    // InvulnerabilityMaterialColorAlpha is used instead of the pulsing value.
                    invulnerabilityMaterial.SetFloat(MATERIAL_ALPHA_PARAM_NAME, GlowInvulnerabilityMaterial ? CurrentInvulnerabilityColorAlpha : InvulnerabilityMaterialColorAlpha);
                    invulnerabilityMaterial.SetColor(MATERIAL_COLOR_PARAM_NAME, InvulnerabilityMaterialColor);
                }
                else
                {
                    // These are the values recorded in Init. If that read found no material, the
                    // defaults of white and 0 are written.
                    invulnerabilityMaterial.SetFloat(MATERIAL_ALPHA_PARAM_NAME, OriginalMaterialColorAlpha);
                    invulnerabilityMaterial.SetColor(MATERIAL_COLOR_PARAM_NAME, OriginalMaterialColor);
                }
            }
        }

        /// <summary>
        /// Returns the first material whose shader or material name matches the configured name.
        /// </summary>
        protected virtual Material GetInvulnerabilityMaterial()
        {
            Material material = null;
            if (!string.IsNullOrEmpty(InvulnerabilityMaterialName))
            {
                // Renderer.materials gives this renderer its own material instances, so the
                // changes affect only this character. Unity appends a suffix to the names of
                // instanced materials, which the prefix test on the name still matches.
                Material[] materials = CurrentCharacter.GetComponentInChildren<SkinnedMeshRenderer>().materials;
                if (materials != null && materials.Length > 0)
                {
                    foreach (Material mtrl in materials)
                    {
                        if (mtrl != null && mtrl.shader != null && (mtrl.shader.name == InvulnerabilityMaterialName || mtrl.name.StartsWith(InvulnerabilityMaterialName)))
                        {
                            material = mtrl;
                            break;
                        }
                    }
                }
            }
            return material;

        }

        public virtual void ActiveOmnitrixModel(bool activate)
        {
            if (OmnitrixModel != null)
            {
                OmnitrixModel.SetActive(activate);
            }
        }

        /// <summary>
        /// Duplicates are allowed.
        /// </summary>
        public virtual void AddActiveBooster(string boosterId)
        {
            ActiveBoosters.Add(boosterId);
        }

        /// <summary>
        /// Respawns the player at the given position with the player non flying.
        /// </summary>
        /// <param name="RespawnPosition">Position to respawn the player.</param>
        public virtual void RespawnPlayerAtPosition(Vector3 RespawnPosition)
        {
            // Lanes are assumed to be 3 units apart; moving 6 units along x gives +2 lanes, and
            // the value is rounded to the nearest lane, so -4 gives -1.
            float lanePosition = transform.position.x;
            float objectLane = RespawnPosition.x;
            float distanceLanes = objectLane - lanePosition;
            // The lane change is taken from the x distance between the current and target
            // positions before the transform is moved.
            int lanesToUpdate = Mathf.RoundToInt(distanceLanes / 3);
            Data.ActualLane += lanesToUpdate;

            // The transform is written before the CharacterController is re-enabled, so the
            // controller starts from the new position.
            transform.position = RespawnPosition; // Esta forma la usa ScreenSpace en el script
            GetComponent<CharacterController>().enabled = true;

            // The player always resumes in the Run state.
            ChangeState((int)Ben10PlayerStateEnum.Run);
        }

        public virtual Ben10EnemyDetector GetEnemyDetector()
        {
            // The detector is looked up once in the hierarchy and then cached in the field.
            if (EnemyDetector == null)
            {
                EnemyDetector = gameObject.GetComponentInHierarchy<Ben10EnemyDetector>();
            }
            return EnemyDetector;
        }

    }

}

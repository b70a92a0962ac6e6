using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    /// <summary>
    /// State that holds the player still at level start: lane, jump, roll and tap input are ignored
    /// until the turn toward the door finishes.
    /// </summary>
    public class Ben10LeaveRustbucketPlayerState : Ben10PlayerState
    {
        protected Rustbucket Rustbucket;
        protected bool IsTurningToLookAtDoor;
        protected Ben10MenuGameMode CurrentGameMode;
        protected TransformationManager TransformationManager;
        protected Vector3 PositionToLookAt;
        public Vector3 RotationToRun = Vector3.zero;

        /// <summary>
        /// The level-init event is subscribed only while this component is enabled, so a disabled
        /// state never starts the turn.
        /// </summary>
        protected virtual void OnEnable()
        {
            ModuleGenerator.OnLevelInitFinished += HandleOnLevelInitFinished;
        }

        protected virtual void OnDisable()
        {
            ModuleGenerator.OnLevelInitFinished -= HandleOnLevelInitFinished;
        }

        /// <summary>
        ///  Evento que se lanza cuando detecta una interacción de cambio de carril
        /// </summary>
        public override void OnChangeLane(ChangeLaneDirection _direction)
        {   
        }

        /// <summary>
        ///  Evento que se lanza cuando detecta una interacción de salto
        /// </summary>
        public override void OnJump()
        {
        }

        /// <summary>
        /// Evento que se lanza cuando detecta una interacción de deslizamiento
        /// </summary>
        public override void OnRoll()
        {
        }

        public override void OnTap()
        {
        }

        /// <summary>
        /// Cuando se incia el estado
        /// </summary>
        protected override void StartActions()
        {
            base.StartActions();
            IsTurningToLookAtDoor = false;
            // The Rustbucket is looked up each time the state starts, so it is null when none is
            // in the scene.
            Rustbucket = GameObject.FindObjectOfType<Rustbucket>();
            
        }

        /// <summary>
        /// Cuando se termina el estado
        /// </summary>
        protected override void FinishActions()
        {
            base.FinishActions();
        }

        protected virtual void LateUpdate()
        {
            // Runs in LateUpdate so the rotation set here is applied after other Update code has
            // moved the player this frame.
            if(IsTurningToLookAtDoor)
            {
                Quaternion r = Quaternion.Euler(RotationToRun);
                // Slerp by deltaTime times 10 closes about a sixth of the remaining angle per
                // frame at 60 fps, so the turn slows as it nears the target.
                PlayerController.transform.rotation = Quaternion.Slerp(PlayerController.transform.rotation, r, Time.deltaTime * 10.0f);
                // Slerp alone never quite reaches the target, so within 5 degrees the rotation is
                // snapped to the exact value and the state ends.
                if(Quaternion.Angle(PlayerController.transform.rotation, r) < 5.0f)
                {
                    IsTurningToLookAtDoor = false;
                    PlayerController.transform.rotation = r;
                    // The flag is cleared before the state change so later LateUpdate calls do
                    // nothing.
                    PlayerController.ChangeState((int)Ben10PlayerStateEnum.Run);
                }
            }
        }

        protected virtual void HandleOnLevelInitFinished(LevelData levelData)
        {
            TurnToLookAtDoor();
        }

        protected virtual void TurnToLookAtDoor()
        {
            IsTurningToLookAtDoor = true;
        }
        
    }

}

/*
 * Death state: every input and collision callback is overridden empty, so no input or collision in
 * this class leads out of it. On start it plays the death sound for the default controller, spawns
 * the hit particle one unit above the player, and pulls the camera back with its shake switched
 * on. After NotifDieTimeOffset seconds it loads the "SelectHUDScene" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

namespace ElvaLia
{
    public class DieState : PlayerState
    {
        public GameObject HitParticle;
        /// <summary>
        /// Delay in seconds between entering the state and loading the selection scene.
        /// </summary>
        public float NotifDieTimeOffset = 1f;

        public override void OnJump()
        {

        }

        public override void OnRoll()
        {

        }

        public override void OnTap()
        {

        }

        public override void OnDoubleTap()
        {

        }

        public override void OnChangeLane(ChangeLaneDirection _direction)
        {

        }

        public override void OnHitModuleObject(CollisionData collisionData)
        {
            
        }

        protected override void OnCollisionActionNone(CollisionData data)
        {

        }

        protected override void OnCollisionActionRun(CollisionData data)
        {

        }

        protected override void OnCollisionActionBlock(CollisionData data)
        {

        }

        protected override void OnCollisionActionHurt(CollisionData data)
        {

        }

        protected override void OnCollisionActionReturn(CollisionData data)
        {

        }

        public override void OnHitCollectible(CollisionData collisionData)
        {

        }

        public override void OnHitFloor(CollisionData collisionData)
        {

        }

        public override void OnHitProjectile(CollisionData collisionData)
        {

        }

        public override void OnHitTrigger(CollisionData collisionData)
        {

        }

        public override void OnHitTutorial(CollisionData collisionData)
        {

        }

        protected override void StartActions()
        {
            base.StartActions();

            if (SFX != null && PlayerController.Config.ControllerId.Equals("DefaultController"))
            {
                GameManager.Instance.SoundManager.PlaySound(SFX);
            }
            
            if (HitParticle != null)
            {
                Instantiate(HitParticle, PlayerController.transform.position + Vector3.up, Quaternion.identity);
            }

            // Execute camera change
            Camera.main.gameObject.GetComponent<FollowTarget>().ChangeCameraOffset(new Vector3(0,0,-5), true);
            // Both FollowTarget and CameraShake must be on the main camera, since GetComponent
            // returns null otherwise and the call then throws.
            Camera.main.gameObject.GetComponent<CameraShake>().enabled = true;
            // Invoke finds the method by name, so renaming NotificateDie breaks the delayed load
            // without any compile error.
            Invoke("NotificateDie", NotifDieTimeOffset);
        }

        protected override void FinishActions()
        {
            base.FinishActions();
        }

        protected virtual void Update()
        {

            PlayerController.CharacterController.Move(Vector3.zero);
        }

        protected virtual void NotificateDie()
        {
            // The scene is loaded by name and must be in the build's scene list.
            SceneManager.LoadScene("SelectHUDScene");
        }
    }
}

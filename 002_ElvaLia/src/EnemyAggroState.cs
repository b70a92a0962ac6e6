/*
 * Keeps the enemy's first child turned toward the player while the state runs, and switches on the
 * ray particles when it starts. The child and player transforms are looked up in StartActions, so
 * Update does nothing before that.
 */
using UnityEngine;

namespace ElvaLia
{
    public class EnemyAggroState : EnemyState
    {
        protected Transform EnemyObject;
        protected Transform PlayerTransform;
        protected ParticleSystem TempSystem;
        public string AggroParticlesName = "rays";

        protected override void StartActions()
        {
            base.StartActions();
            EnemyObject = this.EnemyController.transform.GetChild(0).transform;
            PlayerTransform = Singleton<GameManager>.Instance.PlayerManager.PlayerController.transform;
            this.EnemyController.ActivateRays(true);
        }

        public virtual void Update()
        {
            if (IsStarted && !IsFinished && !IsPaused && EnemyObject != null)
            {
                // The target uses the child's own height, so LookAt turns it only around the
                // vertical axis.
                Vector3 lookAtPoint = new Vector3(PlayerTransform.position.x, EnemyObject.transform.position.y, PlayerTransform.position.z);
                EnemyObject.transform.LookAt(lookAtPoint);
            }
        }
    }
}

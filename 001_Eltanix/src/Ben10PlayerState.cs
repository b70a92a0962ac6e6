using ElvaLia;
using System;
using UnityEngine;

namespace Eltanix
{
    public abstract class Ben10PlayerState : PlayerState
    {
        protected Ben10PlayerState()
        {
        }

        /// <summary>
        /// Standard actions to do in collision with enemy objects
        /// </summary>
        /// <param name="data">Information about the collision</param>
        protected override void OnCollisionActionHurt(CollisionData data)
        {
            // Do standard actions
            base.OnCollisionActionHurt(data);
        }

        /// <summary>
        /// Cuando se inicia el estado
        /// </summary>
        public override void StartState()
        {
            base.StartState();
        }

        /// <summary>
        /// Picks which animation trigger to use: index 1 during combo time when there is more than
        /// one trigger, otherwise a random index when RandomAnimation is set, else 0.
        /// </summary>
        public static int AlternativeAnimationTrigger(PlayerState state)
        {
            int randomIndex = 0;
            // Si hay varias animaciones posibles de start, juego con ellas mientras dura el estado
            if(state.StateConfig.AnimationTriggers.Count > 1 && Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.ComboController.IsComboTime)
            {
                randomIndex = 1;
            }
            else
            {
                int num = state.StateConfig.AnimationTriggers.Count;
                // Random.Range with int arguments excludes the upper bound, so the result is
                // between 0 and num minus 1. When num is 0 the result is 0.
                randomIndex = state.StateConfig.RandomAnimation ? UnityEngine.Random.Range(0, num) : 0;
            }
            return randomIndex;

        }
    }
}

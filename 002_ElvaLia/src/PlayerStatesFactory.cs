using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Player states factory.
    /// </summary>
    public class PlayerStatesFactory : MonoBehaviour
    {
        /// <summary>
        /// The default name of the player states parent.
        /// </summary>
        public const string DEFAULT_PARENT_NAME = "PlayerStates";

        /// <summary>
        /// The player state list.
        /// </summary>
        public List<PlayerState> PlayerStateList = null;

        /// <summary>
        /// The parent.
        /// </summary>
        public GameObject StateParent;

        #region Unity Methods
        /// <summary>
        /// Runs before any CreateState call, so StateParent is set by the time states are
        /// instantiated.
        /// </summary>
        private void Awake()
        {
            CheckStateParent();
        }
        #endregion

        /// <summary>
        /// Method to create a state from the prefabs. Based on the playerController State
        /// </summary>
        /// <returns></returns>
        public virtual PlayerState CreateState(int _stateId, PlayerController playerController)
        {
            // Returns null when no prefab in PlayerStateList has this id; callers must handle
            // that.
            PlayerState state = GetPlayerState(_stateId, playerController);

            if (state == null)
            {
                Debug.LogWarning("[PlayerStatesFactory] El estado (" + _stateId + ") No esta cargado en la lista de estados.");
            }

            return state;
        }

        /// <summary>
        /// Gets the player state.
        /// </summary>
        /// <returns>The player state.</returns>
        /// <param name="_stateId">State identifier.</param>
        protected virtual PlayerState GetPlayerState(int _stateId, PlayerController playerController)
        {
            PlayerState result = null;

            List<PlayerState> correctStates = new List<PlayerState>();
            // Throws if PlayerStateList was never assigned. Null entries are skipped.
            for (int i = 0; i < PlayerStateList.Count; i++)
            {
                PlayerState currentState = PlayerStateList[i];
                if (currentState != null && currentState.Id == _stateId)
                {
                    // Several prefabs may share an id; the order in PlayerStateList decides which
                    // one SelectCorrectState sees first.
                    correctStates.Add(currentState);
                }
            }

            PlayerState selectedState = SelectCorrectState(correctStates, playerController);
            // selectedState is null when no prefab matches, and Instantiate(null) throws before
            // CreateState gets to log its warning.
            result = InstantiatePlayerState(selectedState, playerController);

            return result;
        }

        /// <summary>
        /// Choose the correct player state among the list of states
        /// </summary>
        /// <param name="states">The list of states with the same ID</param>
        /// <param name="playerController">The reference to the player controller configurations</param>
        /// <returns></returns>
        protected virtual PlayerState SelectCorrectState(List<PlayerState> states, PlayerController playerController)
        {
            PlayerState result = null;

            if (states != null && states.Count > 0)
            {
                //By default always select the first state on the list
                result = states[0];
            }

            return result;
        }

        /// <summary>
        /// Instantiates the player state.
        /// </summary>
        /// <returns>The instantiated player state.</returns>
        /// <param name="statePrefab">State prefab.</param>
        protected virtual PlayerState InstantiatePlayerState(PlayerState statePrefab, PlayerController playerController)
        {
            PlayerState result = GameObject.Instantiate(statePrefab);
            // Setting transform.parent keeps the prefab's world transform, not its local one.
            result.transform.parent = StateParent.transform;
            result.transform.SetAsLastSibling();
            // The controller is assigned after Awake has run on the clone, so Awake and Init must
            // not use PlayerController.
            result.PlayerController = playerController;

            return result;
        }

        /// <summary>
        /// Checks the state parent.
        /// </summary>
        protected virtual void CheckStateParent()
        {
            if (StateParent == null)
            {
                // Reuses an existing object with this name, or creates one when none is found.
                StateParent = GameObject.Find(DEFAULT_PARENT_NAME);

                if (StateParent == null)
                {
                    StateParent = new GameObject(DEFAULT_PARENT_NAME);
                }
            }
        }

        /// <summary>
        /// Remove the States from the StateParent
        /// </summary>
        public virtual void CleanStates()
        {
            if (StateParent != null)
            {
                // The child count is read once and child 0 is removed each time, because
                // DestroyImmediate shifts the remaining children down. For example, 3 children
                // take 3 passes, each removing index 0.
                for (int i = 0, iLenght = StateParent.transform.childCount; i < iLenght; i++)
                {
                    GameObject.DestroyImmediate(StateParent.transform.GetChild(0).gameObject);
                }
            }
        }
    }
}

using ElvaLia;
using UnityEngine;

namespace Eltanix.TutorialSystem
{
    /// <summary>
    /// <c>TutorialStep</c>
    /// </summary>
    [System.Serializable]
    public class TutorialStep : MonoBehaviour, ISerializableComponent<TutorialStepData>
    {
        #region PUBLIC_MEMBERS

        /// <summary>
        /// Mirrors TutorialStepData field for field, so the prefab editor and the JSON stay in
        /// step.
        /// </summary>
        public string TitleId;
        public string TextId;
        public int Step;
        public bool PauseGame;
        public float PauseDelay;
        public bool BlockInputAfterThisStep;
        public TutorialPosition Position;
        public TutorialGestureEnum GestureId;

        #endregion

        #region ISERIALIZABLECOMPONENT_METHODS

        /// <summary>
        /// Serializes the object to <cref="TutorialStepData"/>.
        /// </summary>
        /// <returns>Returns an <cref="TutorialStepData"/> with the object's information.</returns>
        public TutorialStepData ToData()
        {
            TutorialStepData aux = CreateDataInstance();
            aux.TitleId = TitleId;
            aux.TextId = TextId;
            aux.Position = Position;
            aux.PauseGame = PauseGame;
            aux.PauseDelay = PauseDelay;
            aux.Step = Step;
            aux.GestureId = GestureId;
            aux.BlockInputAfterThisStep = BlockInputAfterThisStep;
            return aux;
        }
        /// <summary>
        /// Deserializes the data from <cref="TutorialStepData"/> to the object.
        /// </summary>
        /// <param name="data">The <cref="TutorialStepData"/> containing the data.</param>
        public void FromData(TutorialStepData data)
        {
            if (data != null)
            {
                TitleId = data.TitleId;
                TextId = data.TextId;
                Step = data.Step;
                PauseGame = data.PauseGame;
                PauseDelay = data.PauseDelay;
                Position = data.Position;
                GestureId = data.GestureId;
                BlockInputAfterThisStep = data.BlockInputAfterThisStep;
            }
        }

        /// <summary>
        /// Creates and returns a new instance of the corresponding <cref="TutorialStepData"/> to this object.
        /// </summary>
        public TutorialStepData CreateDataInstance()
        {
            return new TutorialStepData();
        }

        #endregion
    }
}

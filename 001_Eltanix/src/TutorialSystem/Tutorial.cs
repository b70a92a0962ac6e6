using ElvaLia;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix.TutorialSystem
{
    /// <summary>
    /// <c>Tutorial</c>
    /// </summary>
    [System.Serializable]
    public class Tutorial : MonoBehaviour, ISerializableComponent<TutorialData>
    {
        #region PUBLIC_MEMBERS

        public string Id;
        public int Type;
        public bool IsPassed;
        public string PrefabPath;
        public TutorialCharacterType Character;
        public List<TutorialStep> Steps;

        #endregion

        #region ISERIALIZABLECOMPONENT_METHODS

        /// <summary>
        /// Serializes the object to <cref="TutorialData"/>.
        /// </summary>
        /// <returns>Returns an <cref="TutorialData"/> with the object's information.</returns>
        public TutorialData ToData()
        {
            // Character is stored as its int value, so the order of the TutorialCharacterType
            // values must stay stable for saved data to map back.
            TutorialData aux = CreateDataInstance();
            aux.Id = Id;
            aux.Type = Type;
            aux.Steps = SerializableUtils.SerializeList<TutorialStepData, TutorialStep>(Steps);
            aux.IsPassed = IsPassed;
            aux.PrefabPath = PrefabPath;
            aux.Character = (int)Character;
            return aux;
        }

        /// <summary>
        /// Deserializes the data from <cref="TutorialData"/> to the object.
        /// </summary>
        /// <param name="data">The <cref="TutorialData"/> containing the data.</param>
        public void FromData(TutorialData data)
        {
            // This list receives the deserialized step components, which are created under this
            // transform with the "Tutorial " name prefix.
            List<TutorialStep> aux = new List<TutorialStep>();

            // Null data leaves every field unchanged.
            if (data != null)
            {
                Id = data.Id;
                Type = data.Type;
                IsPassed = data.IsPassed;
                Steps = SerializableUtils.DeserializeList<TutorialStep, TutorialStepData>(data.Steps, aux, transform, "Tutorial ");
                PrefabPath = data.PrefabPath;
                Character = (TutorialCharacterType)data.Character;
            }
        }
        /// <summary>
        /// Creates and returns a new instance of the corresponding <cref="TutorialData"/> to this object.
        /// </summary>
        public TutorialData CreateDataInstance()
        {
            return new TutorialData();
        }

        #endregion
    }
}

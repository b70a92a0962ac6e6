/*
 * Spawned booster effect: Init fetches its BoosterData by Id from BoosterManager and starts the
 * effect on the current character. DisableBooster ends that effect and destroys this object.
 */
using UnityEngine;

namespace ElvaLia
{
    public class GameBooster : MonoBehaviour
    {
        public string Id;
        protected BoosterData Data;

        public virtual void Init()
        {
            Data = Singleton<BoosterManager>.Instance.GetBooster(Id);

            UseBooster();
        }

        public virtual void UseBooster()
        {
            Singleton<GameManager>.Instance.CharacterManager.GameCharacterInstance.StartBoosterEffect(this);
        }

        public virtual void DisableBooster()
        {
            Singleton<GameManager>.Instance.CharacterManager.GameCharacterInstance.EndBoosterEffect(this);
            Destroy(gameObject);
        }
    }
}

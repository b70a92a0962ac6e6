using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Shows the player's hard coins (also used as the experience currency for upgrades).
    /// </summary>
    public class UIHardCoinsController : UICoinsController
    {
        protected override float GetValue()
        {
            PlayerData player = GetPlayer();
            return player != null ? player.HardCoins : 0f;
        }
    }
}

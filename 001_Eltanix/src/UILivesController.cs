/*
 * Feeds the inherited coin display with the player's lives, reading zero when no player is found.
 */
using ElvaLia;

namespace Eltanix
{
    /// <summary>
    /// Shows the player's lives.
    /// </summary>
    public class UILivesController : UICoinsController
    {
        protected override float GetValue()
        {
            PlayerData player = GetPlayer();
            return player != null ? player.Lives : 0f;
        }
    }
}

/*
 * Win-condition HUD widget that reports the Coins win-condition type.
 */
using ElvaLia;
using Eltanix;

public class UIHUDCoinsWinConditionController : UIWinConditionController {
    
    protected override Ben10WinConditionType GetWinConditionType()
    {
        return Ben10WinConditionType.Coins;
    }
}

/*
 * Win-condition HUD widget that reports the Meters win-condition type.
 */
using ElvaLia;
using Eltanix;

public class UIHUDMetersWinConditionController : UIWinConditionController {
    
    protected override Ben10WinConditionType GetWinConditionType()
    {
        return Ben10WinConditionType.Meters;
    }
}

/*
 * Win-condition HUD widget that reports the KillEnemies win-condition type.
 */
using ElvaLia;
using Eltanix;

public class UIHUDEnemiesWinConditionController : UIWinConditionController
{
    protected override Ben10WinConditionType GetWinConditionType()
    {
        return Ben10WinConditionType.KillEnemies;
    }

}

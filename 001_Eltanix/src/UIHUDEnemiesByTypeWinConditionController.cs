/*
 * Enemies-by-type win-condition widget that, after the base init, schedules LoadWinCondition half
 * a second later when still uninitialized or when forced.
 */
using ElvaLia;
using Eltanix;

public class UIHUDEnemiesByTypeWinConditionController : UIHUDEnemiesWinConditionController {
    
    public override void Init(bool forceLoad = false)
    {
        base.Init(forceLoad);
        
        if (!IsInitialized || forceLoad)
        {
            Invoke("LoadWinCondition", 0.5f);
        }
    }

    protected override Ben10WinConditionType GetWinConditionType()
    {
        return Ben10WinConditionType.KillEnemiesByType;
    }

}

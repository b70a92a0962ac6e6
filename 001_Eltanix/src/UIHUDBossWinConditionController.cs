/*
 * Boss-fight version of the win-condition HUD widget. After the base refresh it copies the boss
 * mission's list of hit indices onto a row of hit-button markers. Each refresh first loads a
 * mission controller if none is set. It then sets each marker whose index is in that list to Off
 * and every other marker to On.
 */
using System;
using System.Collections.Generic;
using ElvaLia;
using Eltanix;

public class UIHUDBossWinConditionController : UIWinConditionController
{
    public System.Collections.Generic.List<UIHUDBossHitButtonController> HitButtons;
    
    public override void WinConditionUpdated()
    {
        base.WinConditionUpdated();
        
        UpdateButtons();
    }

    /// <summary>
    /// Defaults to BossHit; one level id of the current game mode switches it to HexHit, and any
    /// other id keeps BossHit.
    /// </summary>
    protected override Ben10WinConditionType GetWinConditionType()
    {
        Ben10WinConditionType winConditionType = Ben10WinConditionType.BossHit;
        
        if (Ben10GameManager.Instance.CurrentGameplayGameMode.LevelIdToInit == "LVL_0060")
        {
            winConditionType = Ben10WinConditionType.HexHit;
        }
        else if (Ben10GameManager.Instance.CurrentGameplayGameMode.LevelIdToInit == "LVL_0030")
        {
            winConditionType = Ben10WinConditionType.BossHit;
        }

        
        return winConditionType;
    }
    
    protected virtual void UpdateButtons()
    {
        if (MissionController == null)
        {
            LoadMissionController();
        }

        if (MissionController != null && MissionController is BossHitMissionController)
        {
            BossHitMissionController mission = (BossHitMissionController) MissionController;
            // With an empty or null hit list the markers are left untouched. Example: hits {0, 2}
            // with three markers gives Off, On, Off.
            if (mission.BossButtonsHits != null && mission.BossButtonsHits.Count > 0)
            {
                for (int i = 0, count = HitButtons.Count; i < count; i++)
                {
                    BossHitButtonState state = BossHitButtonState.On;
                    if (mission.BossButtonsHits.Contains(i))
                    {
                        state = BossHitButtonState.Off;
                    }
                    
                    SetButtonState(i, state);
                }
            }
        }
    }

    protected virtual void SetButtonState(int index, BossHitButtonState newState)
    {
        if (HitButtons != null && index >= 0 && index < HitButtons.Count)
        {
            UIHUDBossHitButtonController hitButton = HitButtons[index];
            hitButton.SetState(newState);
        }
    }
}

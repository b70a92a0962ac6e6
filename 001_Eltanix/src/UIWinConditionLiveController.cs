/*
 * Adds a per-frame hook to the win-condition display: Update forwards the frame delta to
 * UpdateAction, which subclasses override.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
  public class UIWinConditionLiveController : UIWinConditionController, IUILiveController
  {
    protected virtual void Update()
    {
      UpdateAction(Time.deltaTime);
    }

    public virtual void UpdateAction(float deltaTime)
    {
    }
  }
}

/*
 * Turns the hand, drop-attack and double-jump particle GameObjects on and off. Turning attack
 * effects on picks one effect by lane direction: Right shows the right hand, Left the left hand,
 * Up the drop effect, and any other direction shows nothing. Turning them off hides all three.
 * Turning off the double-jump effects first moves both under the player controller's transform and
 * then hides them.
 */
using UnityEngine;

namespace Eltanix
{
  public class HeatblastGameCharacter : Ben10GameCharacter
  {
    public ParticleSystem LeftHandParticle;
    public ParticleSystem RightHandParticle;
    public ParticleSystem DropAttackParticle;
    public ParticleSystem LeftHandDoubleJump;
    public ParticleSystem RightHandDoubleJump;

    public override void ActivateAttackEffects(ElvaLia.ChangeLaneDirection direction, bool activate)
    {
      if (activate)
      {
        switch (direction)
        {
          case ElvaLia.ChangeLaneDirection.Right:
            ActivateRightHand(activate);
            break;
          case ElvaLia.ChangeLaneDirection.Left:
            ActivateLeftHand(activate);
            break;
          case ElvaLia.ChangeLaneDirection.Up:
            ActivateDropEffect(activate);
            break;
        }
      }
      else
      {
        ActivateRightHand(activate);
        ActivateLeftHand(activate);
        ActivateDropEffect(activate);
      }
    }

    public override void ActivateDoubleJumpEffects(bool activate)
    {
      if(activate)
      {
        // Both double-jump objects must be assigned for either one to show.
        if(LeftHandDoubleJump != null && RightHandDoubleJump != null)
        {
          LeftHandDoubleJump.gameObject.SetActive(true);
          RightHandDoubleJump.gameObject.SetActive(true);
        }
      }
      else
      {
        LeftHandDoubleJump.transform.SetParent(Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.transform);
        RightHandDoubleJump.transform.SetParent(Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.transform);
        LeftHandDoubleJump.gameObject.SetActive(false);
        RightHandDoubleJump.gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// These null-checked setters are shared by ActivateAttackEffects and
    /// HeatblastShootCharacterSkill.
    /// </summary>
    public void ActivateLeftHand(bool activate)
    {
      if(LeftHandParticle != null)
      {
        LeftHandParticle.gameObject.SetActive(activate);
      }
    }

    public void ActivateRightHand(bool activate)
    {
      if(RightHandParticle != null)
      {
        RightHandParticle.gameObject.SetActive(activate);
      }
    }

    public void ActivateDropEffect(bool activate)
    {
      if(DropAttackParticle != null)
      {
        DropAttackParticle.gameObject.SetActive(activate);
      }
    }
  }
}

/*
 * Footstep effects. Each public Show method plays the named footprint particle through the current
 * character's particles controller and, if a particle was returned, turns its GameObject off 0.3
 * seconds later through Invoke. Left and right keep separate references, so a second call on one
 * side before its hide runs replaces the reference, and the pending hide then acts on the newer
 * particle.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
  public class FootprintFXController : MonoBehaviour
  {
    protected const string DEFAULT_FOOTPRINT_LEFT_NAME = "footprint_left";
    protected const string DEFAULT_FOOTPRINT_RIGHT_NAME = "footprint_right";

    public string FootprintLeftFXName = DEFAULT_FOOTPRINT_LEFT_NAME;
    public string FootprintRightFXName = DEFAULT_FOOTPRINT_RIGHT_NAME;

    protected CharacterParticlesController Controller;
    protected ParticleSystem ParticlesLeft;
    protected ParticleSystem ParticlesRight;

    public void ShowLeftFootprint() 
    {
      ParticlesLeft = ShowFootprint(FootprintLeftFXName);
      if (ParticlesLeft != null)
      {
        Invoke("HideLeftFootprint", 0.3f);
      }
    }

    public void ShowRightFootprint() 
    {
      ParticlesRight = ShowFootprint(FootprintRightFXName);
      if (ParticlesRight != null)
      {
        Invoke("HideRightFootprint", 0.3f);
      }
    }

    protected ParticleSystem ShowFootprint(string footprintName) 
    {
      ParticleSystem particles = null;
      // The controller is fetched on every call, so it follows the current character when that
      // changes.
      Controller = ElvaLia.GameManager.Instance.PlayerManager.PlayerController.CurrentCharacter.ParticlesController;
      if (Controller != null) 
      {
        particles = Controller.PlayParticle(footprintName);
      }
      return particles;
    }

    protected void HideLeftFootprint() 
    {
      if (ParticlesLeft != null)
      {
        ParticlesLeft.gameObject.SetActive(false);
      }
    }

    protected void HideRightFootprint() 
    {
      if (ParticlesRight != null)
      {
        ParticlesRight.gameObject.SetActive(false);
      }
    }
  }
}

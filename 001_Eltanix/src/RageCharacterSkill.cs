/*
 * A rage skill. On use, the player ignores enemies, obstacles and projectiles and destroys what it
 * hits; the skill also tints the character material, starts particles and plays a sound. When the
 * skill state returns to Ready, it restores the saved defense config and the original material and
 * stops the particles. While active in the Freeze state, the tint alpha pulses between zero and
 * RageMaterialColorAlpha at one unit per second. PreviousValueDefined pairs each turn-off with an
 * earlier turn-on, so only an actual activation is undone.
 */
using UnityEngine;

namespace Eltanix
{
  public class RageCharacterSkill : Ben10GameCharacterSkill
  {
    protected const string DEFAULT_RAGE_PARAM = "rage";
    protected const string DEFAULT_MATERIAL_NAME = "Shader Forge/shd_halflambert";

    protected const string MATERIAL_COLOR_PARAM_NAME = "_hitcolor";
    protected const string MATERIAL_ALPHA_PARAM_NAME = "_hit";

    public string RageParameterName = DEFAULT_RAGE_PARAM;       
    //RageMaterial Properties
    [Header("Skill Material Tweaks")]
    public string RageMaterialName = DEFAULT_MATERIAL_NAME;  
    public Color RageMaterialColor = Color.red;
    public float RageMaterialColorAlpha = 0.5f;     
    public bool GlowRageMaterial = true;
    /// <summary>
    /// Material values read in Init and written back when rage ends.
    /// </summary>
    protected float OriginalMaterialColorAlpha;   
    protected Color OriginalMaterialColor = Color.white;
    /// <summary>
    /// Current pulse alpha and its direction; both reset to 0 and rising at Init and at each rage
    /// switch.
    /// </summary>
    protected float CurrentRageMaterialColorAlpha;
    protected bool IsGlowingUp;
    //Rage Particles   
    public AudioClip SkillSFX;
    [Header("Skill Particles")]
    public ParticleSystem Particles;
    public Vector3 ParticlesOffset = Vector3.zero; 
    public bool IsParticlesPrefab;    
    public string RageStartParticleName = "rage_explosion";
    public string RageTrailParticleName = "rage_trail";
    public Transform ParticlesContainer;
    /// <summary>
    /// Transforms of the named start and trail particles that the particles controller returned,
    /// kept so they can be hidden later.
    /// </summary>
    protected Transform CurrentRageStartParticle;
    protected Transform CurrentRageTrailParticle;
    protected ParticleSystem ParticlesInstance;

    protected Animator Animator;

    /// <summary>
    /// Set when rage turns on and cleared when it turns off; CannonboltCharacterSkill reads it as
    /// well.
    /// </summary>
    protected bool PreviousValueDefined;
    protected ElvaLia.DefenseConfig PreviousDefenseValue;

    public override void Init() 
	  {
      base.Init();

      if (PlayerController != null && PlayerController.CurrentCharacter != null)
      {
        Animator = ElvaLia.GameObjectUtils.GetComponentInHierarchy<Animator>(PlayerController.CurrentCharacter.gameObject, true, true);
      }

      PreviousValueDefined = false;

      // Colour and alpha are read from the material as it is at Init time and are later restored
      // from these fields.
      Material rageMaterial = GetRageMaterial();
      if (rageMaterial != null) {
        OriginalMaterialColor = rageMaterial.GetColor(MATERIAL_COLOR_PARAM_NAME);
        OriginalMaterialColorAlpha = rageMaterial.GetFloat(MATERIAL_ALPHA_PARAM_NAME);
      }

      // A scene particle system is used as it is; a prefab is only instantiated when rage
      // particles are first turned on.
      if(Particles != null && !IsParticlesPrefab)
      {
        ParticlesInstance = Particles;
      }

      CurrentRageMaterialColorAlpha = 0;
      IsGlowingUp = true;
    }

    protected override void UseAction()
    {
      base.UseAction();
      SetRageActive(true); 
    }


    protected override void StartState(ElvaLia.CharacterSkillState state)
    {
      base.StartState(state);
      // Reaching Ready ends rage; the PreviousValueDefined check inside makes this do nothing if
      // rage was never on.
      if (state == ElvaLia.CharacterSkillState.Ready)
      {
        SetRageActive(false);        
      }
    }

    protected override void UpdateAction (float deltaTime)
    {
      base.UpdateAction (deltaTime);
      if (IsActive && !IsReady && CurrentState == ElvaLia.CharacterSkillState.Freeze && GlowRageMaterial)
      {
        GlowRageMaterialActions(deltaTime);
      }
    }


    protected virtual void SetRageActive(bool value)
    {
      if (value)
      {
        // The config is saved before its flags change and is assigned back to Config.DefenseConfig
        // when rage ends.
        PreviousDefenseValue = PlayerController.Config.DefenseConfig;
        PreviousValueDefined = true;
        PlayerController.Config.DefenseConfig.AffectedByEnemies = false;
        PlayerController.Config.DefenseConfig.AffectedByObstacles = false;
        PlayerController.Config.DefenseConfig.AffectedByProjectiles = false;
        PlayerController.Config.DefenseConfig.DestroyCollidedObject = true;
        // When the first active state is Run, ChangeState to Run is called again; any other state
        // is left as it is.
        if (PlayerController.ActiveStates.Count > 0 && PlayerController.ActiveStates[0].Id == (int)Ben10PlayerStateEnum.Run)
        {
          PlayerController.ChangeState ((int)Ben10PlayerStateEnum.Run);
        }
        // With GlowRageMaterial off the tint uses the full RageMaterialColorAlpha; with it on, the
        // pulse in UpdateAction drives the alpha up from 0.
        SetMaterialInRageMode (true);
        CurrentRageMaterialColorAlpha = 0;
        IsGlowingUp = true;

        // Goes through the override below, which runs the base particles and then the named start
        // and trail particles.
        ActivateParticles (true);
        
        if(SkillSFX != null)
        {
          Ben10GameManager.Instance.SoundManager.PlaySound(SkillSFX);
        }
      }
      else if (PreviousValueDefined)
      {
        // Turning off follows the same steps in reverse: defense config, Run restart, material,
        // pulse reset, particles.
        PlayerController.Config.DefenseConfig = PreviousDefenseValue;
        PreviousValueDefined = false;
        if (PlayerController.ActiveStates.Count > 0 && PlayerController.ActiveStates[0].Id == (int)Ben10PlayerStateEnum.Run)
        {
          PlayerController.ChangeState ((int)Ben10PlayerStateEnum.Run);
        }
        SetMaterialInRageMode (false);
        CurrentRageMaterialColorAlpha = 0;
        IsGlowingUp = true;
        ActivateParticles (false);
      }
    }

    protected virtual void SetMaterialInRageMode(bool rageModeOn)
    {
      Material rageMaterial = GetRageMaterial();
      if (rageMaterial != null)
      {
        if (rageModeOn)
        {
          rageMaterial.SetFloat(MATERIAL_ALPHA_PARAM_NAME, GlowRageMaterial ? CurrentRageMaterialColorAlpha : RageMaterialColorAlpha);
          rageMaterial.SetColor(MATERIAL_COLOR_PARAM_NAME, RageMaterialColor);
        }
        else
        {
          rageMaterial.SetFloat(MATERIAL_ALPHA_PARAM_NAME, OriginalMaterialColorAlpha);
          rageMaterial.SetColor(MATERIAL_COLOR_PARAM_NAME, OriginalMaterialColor);
        }
      }     
    }

    protected virtual Material GetRageMaterial()
    {
      Material rageMat = null;
      // An empty RageMaterialName returns null, so no tint is applied or restored. Otherwise the
      // first SkinnedMeshRenderer under the current character is searched for a material whose
      // shader name matches.
      if (!string.IsNullOrEmpty(RageMaterialName))
      {
        Material[] materials = ((Ben10PlayerController)PlayerController).CurrentCharacter.GetComponentInChildren<SkinnedMeshRenderer>().materials;
        if (materials != null && materials.Length > 0)
        {
          foreach (Material mat in materials)
          {
            if (mat != null && mat.shader != null && mat.shader.name == RageMaterialName)
            {
              rageMat = mat;
              break;
            }
          }
        }
      }     
      return rageMat;
    }

    protected virtual void ActivateRageParticles(bool activate)
    {
      if (activate)
      {
        // A prefab is instantiated only when no instance exists yet. With a container it is
        // parented there at ParticlesOffset as a local offset; without one it is placed at the
        // character position plus the offset.
        if(ParticlesInstance == null && IsParticlesPrefab && Particles != null)
        {
          ParticlesInstance = (ParticleSystem)GameObject.Instantiate(Particles);
          if (ParticlesContainer != null)
          {
            ParticlesInstance.transform.parent = ParticlesContainer;
            ParticlesInstance.transform.localPosition = ParticlesOffset;
          }
          else
          {
            ParticlesInstance.transform.position = PlayerController.CurrentCharacter.transform.position + ParticlesOffset;
          }
        }

        if (ParticlesInstance != null)
        {
          ParticlesInstance.gameObject.SetActive(true);
          ParticlesInstance.Play();
        }
      }
      else if (ParticlesInstance != null)
      {
        // Particles are stopped and cleared, and the GameObject is destroyed only when it came
        // from a prefab; a scene system is kept for reuse.
        ParticlesInstance.Stop(true);
        ParticlesInstance.Clear(true);
        if (IsParticlesPrefab)
        {
          Destroy(ParticlesInstance.gameObject);
        }        
      }
    }

    protected virtual void GlowRageMaterialActions(float deltaTime)
    {     

      // Alpha rises by deltaTime until it reaches RageMaterialColorAlpha, then falls to 0 and
      // rises again. With 0.5 at 60 fps, where deltaTime is about 0.0167, each half takes about 30
      // frames and a full pulse about one second.
      if (IsGlowingUp && CurrentRageMaterialColorAlpha < RageMaterialColorAlpha)
      {
        CurrentRageMaterialColorAlpha += deltaTime;
        if (CurrentRageMaterialColorAlpha >= RageMaterialColorAlpha)
        {
          // Clamping at the peak keeps any overshoot off the material; for example, 0.49 + 0.0167
          // becomes 0.5.
          CurrentRageMaterialColorAlpha = RageMaterialColorAlpha;
          IsGlowingUp = false;
        }
      }
      else if (!IsGlowingUp && CurrentRageMaterialColorAlpha > 0)
      {
        CurrentRageMaterialColorAlpha -= deltaTime;

        if (CurrentRageMaterialColorAlpha <= 0)
        {
          CurrentRageMaterialColorAlpha = 0;
          IsGlowingUp = true;
        }
      }     
      // The tint colour and alpha are written again on every call, so the material follows the
      // pulse each frame.
      SetMaterialInRageMode(true);
    }
    
    protected override void ActivateParticles (bool activate)
    {
      base.ActivateParticles (activate);

      ElvaLia.CharacterParticlesController controller = PlayerController.CurrentCharacter.ParticlesController;
      if (controller != null)
      {
        // The condition itself calls PlayParticle for both names, and the transforms stored below
        // come from a second call for each. If either call returns null, or activate is false, the
        // else branch hides whatever transforms were stored earlier.
        if (activate && controller.PlayParticle (RageStartParticleName) != null && controller.PlayParticle (RageTrailParticleName) != null)
        {
          CurrentRageStartParticle = controller.PlayParticle (RageStartParticleName).transform;
          CurrentRageTrailParticle = controller.PlayParticle (RageTrailParticleName).transform;
        }
        else
        {
          if (CurrentRageStartParticle != null)
          {
            CurrentRageStartParticle.gameObject.SetActive (false);
          }
          if (CurrentRageTrailParticle != null)
          {
            CurrentRageTrailParticle.gameObject.SetActive (false);
          }
        }
      }
    }
  }
}

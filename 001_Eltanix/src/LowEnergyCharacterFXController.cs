/*
 * Makes the character flash with a tint that speeds up while a transformation is ending, and
 * clears the tint when it ends. OnTransformationEnding starts a coroutine on the first material of
 * the child skinned mesh whose shader name matches. The coroutine tints the material, waits,
 * removes the tint, waits again and restarts itself with a shorter interval. OnTransformationEnds
 * stops all coroutines, restores the interval and clears the tint.
 */
using UnityEngine;
using System.Collections;
using ElvaLia;

namespace Eltanix
{
  public class LowEnergyCharacterFXController : MonoBehaviour
  {
    protected const string DEFAULT_MATERIAL_NAME = "Shader Forge/shd_halflambert";

    protected const string MATERIAL_COLOR_PARAM_NAME = "_hitcolor";
    protected const string MATERIAL_ALPHA_PARAM_NAME = "_hit";

    public float TimeBetweenGlow = 0.25f;       
    public string EffectMaterialName = DEFAULT_MATERIAL_NAME;

    public Color EffectMaterialColor = Color.red;
    public float EffectMaterialColorAlpha = 0.8f;      
    protected Color OriginalMaterialColor = Color.white;
    /// <summary>
    /// Holds TimeBetweenGlow from before the flashing began; it is null until the first
    /// LowPowerEffectInit and again after RestoreEffect.
    /// </summary>
    protected float? InitialTimeBetweenGlow;
  
    protected virtual void OnEnable()
    {
      TransformationManager.OnTransformationEnding += LowPowerEffectInit;
      TransformationManager.OnTransformationEnds += RestoreEffect;
    }

    protected virtual void OnDisable()
    {
      TransformationManager.OnTransformationEnding -= LowPowerEffectInit;
      TransformationManager.OnTransformationEnds -= RestoreEffect;
    }

    protected virtual Material GetCharacterMaterial()
    {
      // Only the first SkinnedMeshRenderer in the children is searched. Reading materials gives
      // that renderer its own material instances, so the tint does not reach other renderers that
      // share the asset.
      Material[] materials = GetComponentInChildren<SkinnedMeshRenderer>().materials;
      Material material = null;
      if (materials != null && materials.Length > 0)
      {
        foreach (Material mat in materials)
        {
          if (mat.shader.name == EffectMaterialName)
          {
            material = mat;
            break;
          }
        }
      }      
      return material;
    }

    protected virtual void LowPowerEffectInit()
    {
      // It is captured only once, so restarts from the coroutine don't overwrite it with an
      // interval that is already shorter.
      if (InitialTimeBetweenGlow == null)
      {
        InitialTimeBetweenGlow = TimeBetweenGlow;
      }
      StartCoroutine("LowPowerEffectCoroutine");
    }

    protected virtual void RestoreEffect(GameCharacter character)
    {
      StopAllCoroutines();
      if (InitialTimeBetweenGlow != null)
      {
        TimeBetweenGlow = InitialTimeBetweenGlow.Value;
        InitialTimeBetweenGlow = null;
      }
      Material material = GetCharacterMaterial();
      if(material != null)
      {
        // The colour goes back to OriginalMaterialColor, which stays white here rather than being
        // read from the material.
        material.SetFloat(MATERIAL_ALPHA_PARAM_NAME, 0);
        material.SetColor(MATERIAL_COLOR_PARAM_NAME, OriginalMaterialColor);
      }
    }

    protected virtual IEnumerator LowPowerEffectCoroutine()
    {
      Material material = GetCharacterMaterial();
      if (material != null)
      {
        material.SetColor(MATERIAL_COLOR_PARAM_NAME, EffectMaterialColor);
        material.SetFloat(MATERIAL_ALPHA_PARAM_NAME, EffectMaterialColorAlpha);
        yield return new WaitForSeconds(TimeBetweenGlow);
        material.SetFloat(MATERIAL_ALPHA_PARAM_NAME, 0);
        material.SetColor(MATERIAL_COLOR_PARAM_NAME, OriginalMaterialColor);
        yield return new WaitForSeconds(TimeBetweenGlow);
        // This shortens the interval each cycle so the flashing speeds up; RestoreEffect resets it.
        TimeBetweenGlow *= 0.53f;
        // With the default 0.25 s, each half cycle lasts 0.25 s, then about 0.1325 s, then about
        // 0.070 s. Each restart starts a new coroutine once the current one reaches this point,
        // and RestoreEffect's StopAllCoroutines ends the chain.
        LowPowerEffectInit();
      }
    }
  }
}

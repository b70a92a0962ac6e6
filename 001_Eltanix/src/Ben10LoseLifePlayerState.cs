using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10LoseLifePlayerState : LoseLifePlayerState
    {
        /// <summary>
        /// Nombre del Shader de Cannonbolt que también se usa como material de golpe
        /// </summary>
        public const string CANNONBOLT_MATERIAL = "Shader Forge/shd_FX_cannonboltrun";

        /// <summary>
        /// Nombre del Shader de Diamondhead que también se usa como material de golpe
        /// </summary>
        public const string DIAMONDHEAD_MATERIAL = "Shader Forge/shd_FX_diamondhead";

        /// <summary>
        /// Returns the first material on the character's skinned mesh whose shader is the hit
        /// shader or one of the two effect shaders, or null when none matches. Several
        /// SkinnedMeshRenderer children would mean only the first is searched.
        /// </summary>
        protected override Material GetHitMaterial()
        {
            // Reading .materials gives per-renderer material instances, so changing the returned
            // material affects only this character.
            Material[] materials = PlayerController.CurrentCharacter.GetComponentInChildren<SkinnedMeshRenderer>().materials;
            Material material = null;
            if (materials != null && materials.Length > 0)
            {
                foreach(Material m in materials)
                {
                    if(m.shader.name == HitShaderName || m.shader.name == CANNONBOLT_MATERIAL || m.shader.name == DIAMONDHEAD_MATERIAL)
                    {
                        material = m;
                        break;
                    }
                }
            }
            return material;
        }

    }
}

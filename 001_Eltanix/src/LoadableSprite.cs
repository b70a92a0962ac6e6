/*
 * Serializable reference to a sprite in an atlas, fetched from the sprite provider on first use
 * and kept. Init forces a reload by default, while GetSprite loads only when nothing is kept.
 */
using UnityEngine;

namespace Eltanix
{
    [System.Serializable]
    public class LoadableSprite
    {
        public SpriteAtlas AtlasId;

        public string SpriteId;

        protected Sprite Sprite;

        public void Init(bool forceInit = true)
        {
            LoadSprite(forceInit);
        }

        public Sprite GetSprite()
        {
            LoadSprite();

            return Sprite;
        }
        public void LoadSprite(bool forceLoad = false)
        {
            if (Sprite == null || forceLoad)
            {
                Sprite = Singleton<SpriteProvider>.Instance.GetAtlasSprite(AtlasId, SpriteId);
            }
        }
    }
}

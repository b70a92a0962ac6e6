/*
 * Singleton cache of sprites loaded from Resources folders, grouped by a SpriteAtlas value that
 * maps to a fixed resource path. Every lookup goes through GetAllAtlasSprites, which first calls
 * LoadAtlas, so sprites are loaded on first use and reused while the cached dictionary for that
 * atlas is non-empty. UnloadAtlas unloads each cached sprite asset and drops the atlas entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpriteProvider : Singleton<SpriteProvider>
{
    #region Constants
    public const string ATLAS_TEAM_SELECTION_RES_PATH = "UI/Team/Atlas_Team";
    public const string ATLAS_HUD_ATLAS_RES_PATH = "UI/HUD/Atlas_Hud";
    public const string ATLAS_HUD_PORTRAIT_ATLAS_RES_PATH = "UI/HUD/Atlas_Hud_Portrait";
    public const string ATLAS_HUD_ATLAS_ALIENS_CARDS_PATH = "UI/Team/Atlas_AliensCards";
    public const string ATLAS_GENERIC_PATH = "UI/Generic/Atlas_Generico";
    #endregion

    #region Members
    /// <summary>
    /// Created on the first LoadAtlas call; maps each atlas to its sprites keyed by sprite name,
    /// and holds null for an atlas with no known path.
    /// </summary>
    protected Dictionary<SpriteAtlas, Dictionary<string, Sprite>> AtlasSet;
    #endregion

    #region Methods    

    public void LoadAtlas(SpriteAtlas atlas)
    {
        if (AtlasSet == null)
        {
            AtlasSet = new Dictionary<SpriteAtlas, Dictionary<string, Sprite>>();
        }

        // Always reassigns, but LoadAllAtlasSprites hands back the existing dictionary when it
        // already has sprites, so repeated calls do not reload.
        AtlasSet[atlas] = LoadAllAtlasSprites(atlas);
    }

    public void UnloadAtlas(SpriteAtlas atlas)
    {
        // This goes through LoadAtlas, so unloading an atlas that was never loaded first loads its
        // sprites and then unloads them.
        Dictionary<string, Sprite> spriteDict = GetAllAtlasSprites(atlas);
        if (spriteDict != null && spriteDict.Count > 0)
        {
            string[] spritesKeys = new string[spriteDict.Keys.Count];
            spriteDict.Keys.CopyTo(spritesKeys, 0);
            foreach(var spriteKey in spritesKeys)
            {
                Sprite sprite = spriteDict[spriteKey];
                Resources.UnloadAsset(sprite);
            }

            // The entry is removed only when it held sprites; a null or empty entry stays in
            // AtlasSet.
            AtlasSet.Remove(atlas);
        }
    }

    public Dictionary<string, Sprite> GetAllAtlasSprites(SpriteAtlas atlas)
    {
        Dictionary<string, Sprite> dict = null;
        LoadAtlas(atlas);

        if (AtlasSet != null && AtlasSet.ContainsKey(atlas))
        {
            dict = AtlasSet[atlas];
        }        

        return dict;
    }

    public Sprite GetAtlasSprite(SpriteAtlas atlas, string spriteName)
    {
        Sprite sprite = null;
        Dictionary<string, Sprite> dict = GetAllAtlasSprites(atlas);

        if (dict != null && dict.ContainsKey(spriteName))
        {
            sprite = dict[spriteName];
        }

        return sprite;
    }

    #endregion

    #region Auxiliary Methods

    protected Dictionary<string, Sprite> LoadAllAtlasSprites(SpriteAtlas atlas)
    {
        Dictionary<string, Sprite> dict = null;

        // Retrieve the atlas path
        string atlasPath = GetAtlasPath(atlas);

        if (AtlasSet != null && atlasPath != null)
        {
            if (AtlasSet.ContainsKey(atlas))
            {
                dict = AtlasSet[atlas];
            }

            // An empty cached dictionary counts as not loaded, so a path that yielded no sprites
            // is searched again on the next call.
            if (dict == null || dict.Count == 0)
            {
                dict = new Dictionary<string, Sprite>();
                Sprite[] sprites = Resources.LoadAll<Sprite>(atlasPath);

                if (sprites != null && sprites.Length > 0)
                {
                    foreach (Sprite sprite in sprites)
                    {
                        // Dictionary.Add throws if two sprites under the same path share a name.
                        dict.Add(sprite.name, sprite);
                    }
                }
            }
        }
        return dict;
    }

    /// <summary>
    /// Returns null for any value without a case, which leaves that atlas mapped to null.
    /// </summary>
    protected string GetAtlasPath(SpriteAtlas atlas)
    {
        string atlasPath = null;
        switch (atlas)
        {
            case SpriteAtlas.TeamSelection:
                atlasPath = ATLAS_TEAM_SELECTION_RES_PATH;
                break;

            case SpriteAtlas.HUD:
                atlasPath = ATLAS_HUD_ATLAS_RES_PATH;
                break;

            case SpriteAtlas.Cards:
                atlasPath = ATLAS_HUD_ATLAS_ALIENS_CARDS_PATH;
                break;

            case SpriteAtlas.Generic:
                atlasPath = ATLAS_GENERIC_PATH;
                break;

            case SpriteAtlas.HUDPortrait:
                atlasPath = ATLAS_HUD_PORTRAIT_ATLAS_RES_PATH;
                break;
        }
        return atlasPath;
    }

    #endregion
}

/*
 * Names the sprite atlases, with implicit values running from TeamSelection = 0 to HUDPortrait =
 * 4.
 */
using UnityEngine;
using System;

[Serializable]
public enum SpriteAtlas
{
	TeamSelection,
	HUD,
	Cards,
	Generic,
	HUDPortrait,
}

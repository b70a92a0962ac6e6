/*
 * Empty game-specific subclass of LevelSetting with no added members or behavior.
 */
using ElvaLia; 
using UnityEngine; 

namespace Eltanix 
{
    public class Ben10LevelSetting : LevelSetting 
	{

	}
}

/*
 * Empty game-specific subclass of Level with no added members or behavior.
 */
using ElvaLia; 
using UnityEngine; 

namespace Eltanix 
{
    public class Ben10Level : Level 
	{

	}
}

/*
 * Uses the base LoseCondition unchanged under its own Ben10 type.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class Ben10LoseCondition : LoseCondition 
	{
	
	}
}

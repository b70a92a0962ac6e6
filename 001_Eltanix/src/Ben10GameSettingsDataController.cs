/*
 * Subclasses the shared settings data controller, adding or overriding nothing.
 */
using UnityEngine;

namespace Eltanix {
	public class Ben10GameSettingsDataController : ElvaLia.GameSettingsDataController 
	{
	
	}
}

/*
 * On launch, moves, turns and zooms the main camera's follow component, or restores its position
 * when ResetDefaults is set.
 */
namespace Eltanix 
{
	using UnityEngine;
	
	using ElvaLia;
	/// <summary>
	/// Determines a specific action for the game 
	/// </summary>
	public class ChangeCameraPositionTriggerModuleObject : TriggerModuleObject 
	{
		#region Data

		public Vector3 CameraOffset;
		public Vector3 Rotation;
		public float FOV = -1;
		public bool ResetDefaults;

		#endregion

		#region TriggerModuleObject
		
		public override void LaunchTrigger()
		{
			
			Ben10FollowTarget ftarget = Camera.main.GetComponent<Ben10FollowTarget>();
			
			if(ftarget != null)
			{
				
				if(!ResetDefaults)
				{
					// A FOV of zero or less means unset. The camera's current FOV is used if it is
					// positive, otherwise 60, and the field keeps that value for later launches.
					if(FOV <= 0)
					{
						if(ftarget.FOV > 0)
						{
							FOV = ftarget.FOV;
						}
						else
						{
							FOV = 60f;
						}
					}

					ftarget.ChangeCameraOffset(CameraOffset, false);
					ftarget.ChangeCameraRotation(Rotation);
					
					ftarget.ChangeCameraFOV (FOV);
				}
				else
				{
					ftarget.RestorePosition();
				}
				
			}
		}
		#endregion
        
		
	}
}

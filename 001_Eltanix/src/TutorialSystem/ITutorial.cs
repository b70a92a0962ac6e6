/*
 * Enums for the tutorial system naming a character, a gesture or transformation, and a screen
 * position.
 */
using UnityEngine;

namespace Eltanix.TutorialSystem
{
	//****************************    Enums    **************************** 
	//*****************************************************************
	
	public enum TutorialCharacterType
	{
		Gwen,
		Ben,
		Boss
	};
	
	public enum TutorialGestureEnum
	{
		SwipeRightEvent,
		SwipeLeftEvent,
		SwipeUpEvent,
		SwipeDownEvent,
		TapEvent,
		Continue,
		
		/// <summary>
		/// The transformation entries start here at value 6, after the five swipe and tap events
		/// and Continue.
		/// </summary>
		Transformation,
		TransformationFourArms,
		TransformationHeatBlast,
		TransformationDiamondHead,
		TransformationXLR8,
		TransformationCannonbolt,
		TransformationOverflow,
		TransformationUpgrade,
		TransformationWildvine,
		TransformationGreyMatter,
		TransformationStinkfly
	};
	
	public enum TutorialPosition
	{
		Up,
		Center,
		Down,

		/// <summary>
		/// Count is 3, the number of positions above it.
		/// </summary>
		Count
	};
}

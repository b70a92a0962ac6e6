using UnityEngine;

namespace Eltanix
{
	/// <summary>
	/// Base of the UI controllers: the component an Animator on the same object sends its
	/// animation events to. The controllers add the receiving methods they need.
	/// </summary>
	public abstract class AnimatorCallbackReceiver : MonoBehaviour
	{
	}
}

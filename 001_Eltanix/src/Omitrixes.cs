/*
 * Component holding a list of Omnitrix components, hidden from the inspector.
 */
using ElvaLia;
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix { 
	public class Omitrixes : MonoBehaviour {
		[HideInInspector]
		public List<Omnitrix> Omnitrixes;
	}
}

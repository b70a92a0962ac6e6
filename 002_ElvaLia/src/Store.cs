/*
 * Holds a list of StoreItem components assigned in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	public class Store : MonoBehaviour
	{
		public List<StoreItem> StoreItems;

	}
}

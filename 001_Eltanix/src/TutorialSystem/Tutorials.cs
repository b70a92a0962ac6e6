/*
 * Root prefab component whose child Tutorial components TutorialDataController collects.
 */
using ElvaLia;
using System.Collections.Generic;
using UnityEngine;

namespace Eltanix.TutorialSystem
{
	public class Tutorials : MonoBehaviour
	{
        [HideInInspector]
        public List<Tutorial> TutorialList;

	}
}

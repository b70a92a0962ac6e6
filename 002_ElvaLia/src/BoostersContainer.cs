/*
 * Root prefab component; BoosterDataController collects the Booster components in its children.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace ElvaLia
{
    public class BoostersContainer : MonoBehaviour
    {
        [HideInInspector]
        public List<Booster> Boosters;
    }
}

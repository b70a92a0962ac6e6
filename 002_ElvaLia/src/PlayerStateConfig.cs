using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Per-prefab settings for a PlayerState. RequireComponent puts one on the same GameObject.
    /// </summary>
    public class PlayerStateConfig : MonoBehaviour
    {
        /// <summary>
        /// The animation triggers.
        /// </summary>
        public List<string> AnimationTriggers = null;

        /// <summary>
        /// The state will select randomly a animation when RandomAnimation is true, 
        /// or it will use the first animation name in AnimationTriggers
        /// </summary>
        public bool RandomAnimation = true;

        /// <summary>
        /// When TRUE, the state be destroyed when its transition finish
        /// </summary>
        public bool DestroyOnFinish = true;

        /// <summary>
        /// Exclusive right lane state configuration
        /// </summary>
        public bool IsExclusiveState = false;

        /// <summary>
        /// The state sfx
        /// </summary>
        public AudioClip SFX;
    }
}

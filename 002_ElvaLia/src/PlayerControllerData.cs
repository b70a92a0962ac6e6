/*
 * Plain serializable holder of a runner's live values, with defaults of one life, lane 1 as both
 * current and previous lane, a track width of 3, and floor contact, event listening and double
 * jump all on.
 */
using System;
using UnityEngine;

namespace ElvaLia
{
    [Serializable]
    public class PlayerControllerData
    {

        public bool AttackPosition;

        public float CurrentSpeed;
        public bool IsAlive;
        public bool TouchingFloor = true;
        public int Lives = 1;

        public int ActualLane = 1;
        public int PreviousLane = 1;
        public float TrackWidth = 3f;

        public float InitialXOffset;

        public bool ListenEvents = true;

        public bool DoubleJumpEnable = true;

        public float JumpDestinationHeight;

        public PlayerControllerData()
        {
            ;
        }
    }
}

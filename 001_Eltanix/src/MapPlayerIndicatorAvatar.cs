/*
 * Picks the avatar sprite that matches a movement direction. A vector is turned into an angle, the
 * angle into one of eight 45-degree sectors, and the sector into a direction enum. The sprite for
 * that enum is looked up in the serialized list. Init starts the avatar facing left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class MapPlayerIndicatorAvatar : MonoBehaviour
    {
        public UnityEngine.UI.Image AvatarImage;

        /// <summary>
        /// When several entries share a direction, the first one in the list is used. A direction
        /// with no entry leaves the current sprite unchanged.
        /// </summary>
        public List<MapPlayerIndicatorAvatarDirectionData> Directions;

        protected MapPlayerIndicatorAvatarDirection CurrentDirection;

        #region Properties

        public bool IsInitialized { get; protected set; }

        #endregion

        #region Init

        public virtual void Init(bool forceInit = false)
        {
            if (!IsInitialized || forceInit)
            {
                IsInitialized = true;

                CurrentDirection = MapPlayerIndicatorAvatarDirection.Left;
                UpdateAvatarToMatchDirection();
            }
        }

        #endregion

        public void LookAtDefaultDirection()
        {
            LookAtDirection(Vector3.left);
        }

        public void LookAtDirection(Vector3 direction)
        {
            MapPlayerIndicatorAvatarDirection newDirection = MapPlayerIndicatorAvatarDirection.Left;

            // Vector2.Angle gives an unsigned angle from 0 to 180. Only the x and y parts of the
            // direction are used.
            float angle = Vector2.Angle(Vector2.right, direction.normalized);

            // Directions below the x axis are mirrored to the range 180 to 360, which gives a
            // full-circle angle measured counter-clockwise from right. For example, straight down
            // (0,-1) has an angle of 90, which becomes 270.
            if (direction.y < 0 && angle < 180)
            {
                angle = 360 - angle;
            }

            // The 22.5-degree shift centres each 45-degree sector on its direction. For example,
            // (1,-0.1) is at about 354.3 degrees, which becomes 376.8 and then wraps to 16.8, so
            // it falls in the Right sector.
            angle += 22.5f;
            if (angle > 360)
            {
                angle -= 360.0f;
            }

            // Right
            if (angle >= 0 && angle < 45)
            {
                newDirection = MapPlayerIndicatorAvatarDirection.Right;
            }
            // Right-Up
            else if (angle >= 45 && angle < 90)
            {
                newDirection = MapPlayerIndicatorAvatarDirection.RightUp;
            }
            // Up
            else if (angle >= 90 && angle < 135)
            {
                newDirection = MapPlayerIndicatorAvatarDirection.Up;
            }
            // Left-Up
            else if (angle >= 135 && angle < 180)
            {
                newDirection = MapPlayerIndicatorAvatarDirection.LeftUp;
            }
            // Left
            else if (angle >= 180 && angle < 225)
            {
                newDirection = MapPlayerIndicatorAvatarDirection.Left;
            }
            // Left-Down
            else if (angle >= 225 && angle < 270)
            {
                // The downward sectors reuse sprites from other directions. Left-down shows Left,
                // down shows Up, and right-down shows Right, so no down-facing sprite is ever
                // requested here. For example, straight down at 270 becomes 292.5, which falls in
                // the Up sector.
                newDirection = MapPlayerIndicatorAvatarDirection.Left;
            }
            // Down
            else if (angle >= 270 && angle < 315)
            {
                newDirection = MapPlayerIndicatorAvatarDirection.Up;
            }
            // Right-Down
            else if (angle >= 315 && angle < 360)
            {
                newDirection = MapPlayerIndicatorAvatarDirection.Right;
            }

            CurrentDirection = newDirection;
            UpdateAvatarToMatchDirection();
        }


        protected void UpdateAvatarToMatchDirection()
        {
            MapPlayerIndicatorAvatarDirectionData directionData = GetDirectionData(CurrentDirection);

            if (AvatarImage != null && directionData != null)
            {
                // The sprite is set through overrideSprite, so the Image's own sprite field is
                // left untouched.
                AvatarImage.overrideSprite = directionData.Sprite;
            }
        }

        protected MapPlayerIndicatorAvatarDirectionData GetDirectionData(MapPlayerIndicatorAvatarDirection direction)
        {
            MapPlayerIndicatorAvatarDirectionData directionData = null;

            if (Directions != null && Directions.Count > 0)
            {
                foreach (MapPlayerIndicatorAvatarDirectionData data in Directions)
                {
                    if (data != null && data.Direction == direction)
                    {
                        directionData = data;
                        break;
                    }
                }
            }

            return directionData;
        }

        /// <summary>
        /// A serializable pair that links a facing direction to its sprite, set up in the
        /// inspector.
        /// </summary>
        [System.Serializable]
        public class MapPlayerIndicatorAvatarDirectionData
        {
            public MapPlayerIndicatorAvatarDirection Direction;
            public Sprite Sprite;
        }
    }
}

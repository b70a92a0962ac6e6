/*
 * Moves the player one lane sideways on the ground. StartActions shifts ActualLane by one and
 * computes the destination x, with an arrival window of plus or minus Offset around it. Update
 * then closes a share of the remaining gap each frame while moving forward at run speed. Once x
 * lies in the window, it snaps onto the lane and applies the queued transition, RUN by default.
 * Alongside this, FixedUpdate tracks ground contact and turns the change into a FALL after 0.1
 * seconds in the air.
 */
using UnityEngine;

namespace ElvaLia
{
    public class ChangeLanePlayerState : PlayerState
    {
        /// <summary>
        /// Decides whether ActualLane goes up or down by one, and which wall-run or hit state a
        /// side collision leads to.
        /// </summary>
        public ChangeLaneDirection CurrentChangeDirection;
        public float ChangeLaneBrakeThreshold = 1f;
        protected float ChangeLaneSpeed;
        protected float DestinationLaneXPosition;
        protected float MinDestinationX;
        protected float MaxDestinationX;
        /// <summary>
        /// Half-width of the arrival window around the destination x. With Offset 0.1 and a
        /// destination of 2, the lane counts as reached anywhere from 1.9 to 2.1.
        /// </summary>
        public float Offset;
        protected float OffsetBeforeNotify;
        protected float CurrentChangeLaneSpeed;

        public override void OnJump()
        {
            TransitionOnFinish = (int)StatesEnum.JUMP;
        }

        public override void OnRoll()
        {
            TransitionOnFinish = (int)StatesEnum.ROLL;
        }

        /// <summary>
        /// Input in the same direction queues another change that way for when this one arrives.
        /// Input in the opposite direction abandons this change at once.
        /// </summary>
        public override void OnChangeLane(ChangeLaneDirection _direction)
        {
            if (_direction == CurrentChangeDirection)
            {
                if (_direction == ChangeLaneDirection.Left)
                {
                    TransitionOnFinish = (int)StatesEnum.CHANGE_LANE_LEFT;
                }
                else
                {
                    TransitionOnFinish = (int)StatesEnum.CHANGE_LANE_RIGHT;
                }
            }
            else if (_direction == ChangeLaneDirection.Left)
            {
                ChangeState((int)StatesEnum.CHANGE_LANE_LEFT);
            }
            else
            {
                ChangeState((int)StatesEnum.CHANGE_LANE_RIGHT);
            }
        }


        /// <summary>
        /// Left empty, so the base handling of run-type collisions is skipped during the lane
        /// change.
        /// </summary>
        protected override void OnCollisionActionRun(CollisionData data)
        {
        }

        protected override void OnCollisionActionReturn(CollisionData data)
        {
            base.OnCollisionActionReturn(data);

            // Only a hit whose normal is mostly sideways, judged by IsSideMoving with 0.9, changes
            // state. Other return-type hits leave the lane change running.
            if (IsSideMoving(data.HitInfo.normal, 0.9f))
            {
                if (CanDoWallRun(data))
                {
                    Debug.Log("COLLISION WALL NORMAL: " + data.HitInfo.normal);

                    if (CurrentChangeDirection == ChangeLaneDirection.Left)
                    {
                        ChangeState((int)StatesEnum.WALL_RUN_LEFT);
                    }
                    else
                    {
                        ChangeState((int)StatesEnum.WALL_RUN_RIGHT);
                    }
                }
                else if (CurrentChangeDirection == ChangeLaneDirection.Left)
                {
                    ChangeState((int)StatesEnum.HIT_CHANGE_LANE_LEFT);
                }
                else
                {
                    ChangeState((int)StatesEnum.HIT_CHANGE_LANE_RIGHT);
                }
            }
        }

        /// <summary>
        /// Floor hits are ignored here; ground contact is read from the controller's collision
        /// flags in FixedUpdate instead.
        /// </summary>
        public override void OnHitFloor(CollisionData collisionData)
        {

        }

        protected override void StartActions()
        {
            base.StartActions();
            OffsetBeforeNotify = 0;
            
            if (SFX != null && PlayerController.Config.ControllerId.Equals("DefaultController"))
            {
                GameManager.Instance.SoundManager.PlaySound(SFX);
            }

            if (PlayerController != null)
            {
                ChangeLaneSpeed = PlayerController.Config.MoveConfig.MoveSpeed;
                // PreviousLane keeps the starting lane, while ActualLane holds the target from
                // here on, before the player has moved at all.
                PlayerController.Data.PreviousLane = PlayerController.Data.ActualLane;

                if (CurrentChangeDirection == ChangeLaneDirection.Right)
                {
                    PlayerController.Data.ActualLane ++;
                    CurrentChangeLaneSpeed = ChangeLaneSpeed;

                }
                else
                {
                    PlayerController.Data.ActualLane --;
                    CurrentChangeLaneSpeed = -ChangeLaneSpeed;
                }

                // Lane 1 sits at InitialXOffset and each further lane adds TrackWidth. For
                // example, InitialXOffset 0, TrackWidth 2 and a move from lane 1 to lane 2 give a
                // destination of 2.
                DestinationLaneXPosition = PlayerController.Data.InitialXOffset + (PlayerController.Data.ActualLane-1) * (PlayerController.Data.TrackWidth);
				MinDestinationX = DestinationLaneXPosition - Offset;
				MaxDestinationX = DestinationLaneXPosition + Offset;

                if (TransitionOnFinish == (int)StatesEnum.NONE)
                {
                    TransitionOnFinish = (int)StatesEnum.RUN;
                }

            }
        }

        protected override void FinishActions()
        {
            base.FinishActions();
        }




        /// <summary>
        /// Runs on the physics step, where Time.deltaTime returns the fixed step, so the 0.1 second
        /// airborne limit is counted in fixed steps.
        /// </summary>
        protected virtual void FixedUpdate()
        {
            if (IsStarted && !IsFinished && !IsPaused && PlayerController != null)
            {
                // The Below flag counts as grounded, also combined with Sides.
                bool isOnFloor = (PlayerController.CharacterController.collisionFlags & CollisionFlags.Below) != 0;
                PlayerController.Data.TouchingFloor = isOnFloor;
                if (!isOnFloor)
                {
                    OffsetBeforeNotify += Time.deltaTime;
                    if (OffsetBeforeNotify >= 0.1f)
                    {
                        IsStarted = false;

                        // Snapping to the destination x first means the fall starts already
                        // aligned with the new lane.
                        BackToCenterLane();
                        ChangeState((int)StatesEnum.FALL);
                        // The timer is reset at state start, on touching the floor again and
                        // after a fall fires.
                        OffsetBeforeNotify = 0;
                    }

                }
                else
                {
                    OffsetBeforeNotify = 0;
                }
            }
        }

        protected virtual void Update()
        {


            if (IsStarted && !IsFinished && !IsPaused)
            {
                if (PlayerController != null)
                {
                    if (PlayerController.CharacterController != null)
                    {
						float delta = Time.deltaTime;

						float moveDistanceZ = delta * PlayerController.Data.CurrentSpeed;
						float moveDistanceX = 0;
                        

                        // Both branches give (destination minus x) times frame time times
                        // ChangeLaneSpeed, because the left branch flips both the difference and
                        // the speed sign. Example: x 0, destination 2, delta 0.02 and speed 10
                        // give 0.4, and the step shrinks as the gap closes.
                        if (CurrentChangeDirection.Equals(ChangeLaneDirection.Right))
                        {
                            moveDistanceX = (DestinationLaneXPosition - PlayerController.transform.position.x) * delta * CurrentChangeLaneSpeed;

                        }
                        else
                        {
							moveDistanceX = (PlayerController.transform.position.x - DestinationLaneXPosition) * delta * CurrentChangeLaneSpeed;
                        }

						float moveDistanceY = 0;
						if (PlayerController.transform.position.x >= MinDestinationX/2)
						{
							moveDistanceY = - 0.01f;
						}

						// Arrival is tested against the position before this frame's move. On
						// arrival no move is made this frame, and the player is snapped onto the
						// lane instead.
						if (PlayerController.transform.position.x >= MinDestinationX && PlayerController.transform.position.x <= MaxDestinationX)
						{
							IsStarted = false;
							BackToCenterLane ();
							ApplyTransitionOnFinish ();
						} 
						else 
						{
							PlayerController.CharacterController.Move (new Vector3 (moveDistanceX, moveDistanceY, moveDistanceZ));
						}

                    }
                }
            }
        }

        protected virtual void BackToCenterLane()
        {
            float xPos = PlayerController.transform.position.x;

            xPos = DestinationLaneXPosition;

            // Only x changes and y and z are kept; the transform is written directly rather than
            // through CharacterController.Move.
            PlayerController.transform.position = new Vector3(xPos, PlayerController.transform.position.y, PlayerController.transform.position.z);
        }
    }

}

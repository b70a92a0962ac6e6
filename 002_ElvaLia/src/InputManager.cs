using UnityEngine;
using System.Collections;
using ElmeNex;

namespace ElvaLia
{
	/// <summary>
	/// Turns FingerGestures callbacks and keyboard arrows into static tap, double-tap, drag and
	/// swipe events. Handlers must accept null arguments, because keyboard input raises events
	/// without gesture data.
	/// </summary>
	public class InputManager : Singleton <InputManager>
	{
		//********************************EVENTS********************************		
		/// <summary>
		/// Triggered when a TAP is recognized
		/// </summary>
		public static event System.Action <InputEventArgs> Tap;
		
		/// <summary>
		/// Triggered when a DRAG is recognized
		/// </summary>
		public static event System.Action <InputEventArgs> Drag;
		
		/// <summary>
		/// Triggered when a DOUBLE TAP is recognized
		/// </summary>
		public static event System.Action <InputEventArgs> DoubleTap;
		
		/// <summary>
		/// Triggered when a SWIPE LEFT is recognized
		/// </summary>
		public static event System.Action <InputEventArgs> SwipeLeft;
		
		/// <summary>
		/// Triggered when a SWIPE RIGHT is recognized
		/// </summary>
		public static event System.Action <InputEventArgs> SwipeRight;
		
		/// <summary>
		/// Triggered when a SWIPE UP is recognized
		/// </summary>
		public static event System.Action <InputEventArgs> SwipeUp;
		
		/// <summary>
		/// Triggered when a SWIPE DOWN is recognized
		/// </summary>
		public static event System.Action <InputEventArgs> SwipeDown;
		
		//********************************INACTIVE PUBLIC VARIABLES********************************	
		/// <summary>
		/// The double tap max seconds.
		/// </summary>
		public float TimeToNotificateTap = 0.05f;
		
		/// <summary>
		/// The notify if tap null. Default value is false. Used by macthing to notify all taps, including those with no HUB or Ad messages
		/// </summary>
		[HideInInspector]	public bool NotifyNullTap = false;		
		
		/// <summary>
		/// Wait for double tap. Allows to Waiting for double tap for a time in seconds.
		/// </summary>
		public bool WaitForDoubleTap = true;	
		
		/// <summary>
		/// Check drag instead of swipe detection if true
		/// </summary>
		public bool CheckDragInsteadOfSwipe = false;
		
		/// <summary>
		/// The horizontal for horizontal and vertical drag.
		/// </summary>
		public float HorizontalDragThreshold = 2f;
		
		/// <summary>
		/// The vertical for horizontal and vertical drag.
		/// </summary>
		public float VerticalDragThreshold = 2f;
		
		/// <summary>
		/// The wait for drag end true when a swipe was detected. Allows to prevent repeting the swipe events
		/// </summary>
		public bool WaitForDragEnd = false;
		
		//********************************PROPERTIES********************************	
		private static ScreenRaycaster raycaster;		
		/// <summary>
		/// The cached raycaster is static, so it is shared by every InputManager. It needs a
		/// ScreenRaycaster on this GameObject at first read, and when the raycaster has no cameras,
		/// Camera.main is assigned.
		/// </summary>
		public ScreenRaycaster Raycaster
		{
			get
			{
				if (raycaster == null) 
				{
					raycaster = this.gameObject.GetComponent <ScreenRaycaster>();
					// If there is no cameras for raycaster, we set the default one (MainCamera)
					if (raycaster.Cameras == null || raycaster.Cameras.Length == 0) 
					{
						raycaster.Cameras = new Camera[] {Camera.main};
					}
				}
				return raycaster;
			}
			set
			{
				raycaster = value;
			}
		}
		
		//********************************PROTECTED VARIABLES********************************	
		protected TapGesture actualGesture;
		/// <summary>
		/// The take recognized. For controlling tap objects
		/// </summary>
		protected TapRecognizer TapRecognizer;
		private bool enableTouches = true;
		private bool TapDetected = false;
		
		
		//********************************PUBLIC FUNCTIONS********************************	
		protected override void Awake ()
		{
			base.Awake ();
			// Getting recognizers
			this.TapRecognizer = this.GetComponent <TapRecognizer>();
		}
		
		// Update is called once per frame
		void Update ()
		{
			//MOVEMENTS
			if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				// The keys are checked in an else-if chain, so only one direction or jump fires
				// per frame; Up wins over Down, Left and Right.
				if (SwipeUp != null) SwipeUp(null);
			}
			else if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				if (SwipeDown != null) SwipeDown(null);
			}
			else if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				if (SwipeLeft != null) SwipeLeft(null);
			}
			else if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				if (SwipeRight != null) SwipeRight(null);
			}
			// JUMP
			else if (Input.GetKeyDown(KeyCode.Space))
			{
				// Space counts as a tap and skips the double-tap wait.
				if (InputManager.Tap != null) InputManager.Tap(null);
			}

		}
		
		protected virtual void OnTap (TapGesture gesture)
		{
			if (this.enableTouches == false) return;
			
			// The first tap starts a timer. A second tap before it runs out cancels the timer and
			// raises DoubleTap instead of two Taps.
			if (TapDetected == false)
			{
				if (this.WaitForDoubleTap)
				{
					TapDetected = true;
					StartCoroutine (WaitForDoubleTapCoroutine(gesture));
				}
				else
				{
					this.NotifyTap (gesture);
				}
			}
			else if (TapDetected == true)
			{
				// This stops every coroutine on this behaviour, not only the double-tap wait.
				this.StopAllCoroutines ();
				//Notify DoubleTap
				if (DoubleTap != null) 
					DoubleTap (new InputEventArgs (gesture));
				TapDetected = false;
			}
		}
		protected virtual IEnumerator WaitForDoubleTapCoroutine (TapGesture gesture)
		{
			// Wait for a double Tap
			yield return new WaitForSeconds (this.TimeToNotificateTap);
			TapDetected = false;
			this.NotifyTap (gesture);
		}
		
		protected virtual void OnDrag (DragGesture gesture)
		{
			if (this.enableTouches == false) return;
			
			if (this.CheckDragInsteadOfSwipe)
			{
				// If it starts the drag then we re-activate checking for drag
				GestureRecognitionState state = gesture.State;
				// A new or finished drag clears the lock, so one drag gesture raises at most one
				// swipe.
				if (state == GestureRecognitionState.Ready || state == GestureRecognitionState.Ended || state == GestureRecognitionState.Failed)
				{
					this.WaitForDragEnd= false;
				}
				
				// Check for Drag or swipe event
				if (!this.WaitForDragEnd)
				{
					//Check if is not finishing, because we don't need and also we don't need the event used for the normal drag
					//We only whant to check is when it finish, because is the event with all the vectors with the complet drag distance
					if (state != GestureRecognitionState.Ended)
					{
						this.CheckDrag (gesture);
					}
					else
					{
						// A drag that ends within both thresholds counts as a tap. For example,
						// with thresholds of 2, a total move of (1, 1.5) raises Tap.
						bool finishingHorizontal = (Mathf.Abs (gesture.TotalMove.x) < this.HorizontalDragThreshold);
						bool finishingVertical = (Mathf.Abs (gesture.TotalMove.y) < this.VerticalDragThreshold);
						if (finishingHorizontal && finishingVertical && Tap != null)
						{
							Tap(new InputEventArgs(gesture));
						}
					}
				}
			}
			else
			{
				//Notify Drag
				if (Drag != null) 
					Drag (new InputEventArgs (gesture));
			}
		}

		
		protected virtual void OnSwipe (SwipeGesture gesture)
		{
			// Swipe callbacks are ignored in drag mode, where swipe events come from drag checks
			// instead.
			if (this.enableTouches == false || this.CheckDragInsteadOfSwipe)
				return;

			InputEventArgs eventArg = new InputEventArgs (gesture);
			switch (gesture.Direction)
			{ 
			case FingerGestures.SwipeDirection.UpperLeftDiagonal:
				RaiseCorrectEvent (gesture, SwipeLeft, SwipeUp, eventArg);
				break;
			case FingerGestures.SwipeDirection.UpperRightDiagonal:
				RaiseCorrectEvent (gesture, SwipeRight, SwipeUp, eventArg);
				break;
			case FingerGestures.SwipeDirection.Up:
				if (SwipeUp!= null) SwipeUp (eventArg);
				break;
			case FingerGestures.SwipeDirection.LowerLeftDiagonal:
				RaiseCorrectEvent (gesture, SwipeLeft, SwipeDown, eventArg);
				break;
			case FingerGestures.SwipeDirection.LowerRightDiagonal:
				RaiseCorrectEvent (gesture, SwipeRight, SwipeDown, eventArg);
				break;
			case FingerGestures.SwipeDirection.Down:
				if (SwipeDown!= null) SwipeDown (eventArg);
				break;
			case FingerGestures.SwipeDirection.Right:
				if (SwipeRight!= null) SwipeRight (eventArg);
				break;
			case FingerGestures.SwipeDirection.Left:
				if (SwipeLeft!= null) SwipeLeft (eventArg);
				break;
			}
		}
		
		/// <summary>
		/// Turns the total drag so far into at most one direction event. Each axis counts only once
		/// its absolute move reaches its threshold.
		/// </summary>
		protected virtual void CheckDrag (DragGesture gesture)
		{
			float horizontalThreshold = this.HorizontalDragThreshold;
			float veticalThreshold = this.VerticalDragThreshold;
			
			Vector2 moveMent = gesture.TotalMove;
			bool hasHorizontalMovement = (Mathf.Abs (moveMent.x) >= horizontalThreshold);
			bool hasVerticalMovement = (Mathf.Abs (moveMent.y) >= veticalThreshold);
			
			System.Action<InputEventArgs> action = null;	
			
			//Detect Diagonal
			if (hasHorizontalMovement && hasVerticalMovement)
			{
				//Using the angle of diretion for correct detect
				float width = Mathf.Abs (moveMent.x);
                float height = Mathf.Abs (moveMent.y);
                // Vector2.Angle gives 0 to 180. Downward moves are mapped to 180 to 360, so the
                // full circle is covered.
                float angle = Vector2.Angle (Vector2.right, moveMent.normalized); // Angulo entre el [1, 0] y el movimiento.
				//We check the angle from -180 to 180
				if (moveMent.y < 0 && 180 > angle)
                         angle = 360 - angle;
				// The 22.5 shift puts pure right at the start of the first 45-degree sector. For
				// example, (1, 1) gives 45 + 22.5 = 67.5, which is the up-right sector, where the
				// larger of width and height decides.
				angle += 22.5f; // Add 22.5f so we start at 0
				if (angle > 360)
                         angle -= 360;  // If we are higher then 360 then we set again in 0
				//For detect a diagonal the angle should be from 45 degrees to the other at evere side
				// Moving RIGHT`
				if (angle >= 0 && angle < 45) 
				{
					action = SwipeRight;
				}
				// Moving UP to the RIGHT
				else if (angle >= 45 && angle < 90) 
				{
					action = (width >= height ? SwipeRight : SwipeUp);
				}
				// Moving UP
				else if (angle >= 90 && angle < 135) 
				{
					action = SwipeUp;
				}
				// Moving UP to the LEFT
				else if (angle >= 135 && angle < 180) 
				{
					action = (width >= height ? SwipeLeft : SwipeUp);
				}
				// Moving LEFT
				else if (angle >= 180 && angle < 225) 
				{
					action = SwipeLeft;
				}
				// Moving DOWN to the LEFT
				else if (angle >= 225 && angle < 270) 
				{
					action = (width >= height ? SwipeLeft : SwipeDown);
				}
				// Moving DOWN
				else if (angle >= 270 && angle < 315) 
				{
					action = SwipeDown;
				}
				// Moving DOWN to the RIGHT
				else if (angle >= 315 && angle < 360) 
				{
					action = (width >= height ? SwipeRight : SwipeDown);
				}
			}
			//Detect Horizontal
			else if (hasHorizontalMovement)
			{
				action = (moveMent.x >= 0 ? SwipeRight : SwipeLeft);
			}
			//Detect Vertical
			else if (hasVerticalMovement)
			{
				action = (moveMent.y >= 0 ? SwipeUp : SwipeDown);
			}
			
			if (action != null && this.WaitForDragEnd == false)
			{
				if (gesture.State != GestureRecognitionState.Ended)
				{
					// On a drag still in progress, further drag updates are ignored until the drag
					// ends, so a single stroke does not repeat the swipe.
					this.WaitForDragEnd = true;
				}
				
				InputEventArgs eventArg = new InputEventArgs (gesture);
				action (eventArg);
			}
		}
		
		protected virtual void NotifyTap (TapGesture gesture)
		{
			if (gesture != null) 	
				this.NotifyTap (new InputEventArgs (gesture));
		}
		
		protected virtual void NotifyTap (InputEventArgs eventArgs)
		{
			if (Tap != null && eventArgs != null)
				Tap (eventArgs);
		}
		
		//Check and raise correct event at the original swipe gesture
		protected virtual void RaiseCorrectEvent (SwipeGesture gesture, System.Action <InputEventArgs> horizontalEvent, System.Action <InputEventArgs> verticalEvent, InputEventArgs eventArg)
		{
			if (gesture != null)
			{	
				float width = System.Math.Abs (gesture.Move.x);
				float height = System.Math.Abs (gesture.Move.y);
				
				if (width >= height)
				{
					if (horizontalEvent != null)
						horizontalEvent (eventArg);
				}
				else
				{
					if (verticalEvent != null) 
						verticalEvent (eventArg);
				}
			}
		}
		
		/// <summary>
		/// Appends the camera only if it is not already in the raycaster's list, so repeated calls
		/// never create duplicates.
		/// </summary>
		public virtual void AddNewCameraForRaycast (Camera newCamera)
		{
			bool camExist = false;
			for (int i = 0; i < this.Raycaster.Cameras.Length; i++) 
			{
				if (this.Raycaster.Cameras [i] == newCamera)
				{
					camExist = true;
					break;
				}
			}
			if (camExist == false)
			{
				// ADD the camera to the list
				System.Collections.Generic.List<Camera> cams = new System.Collections.Generic.List<Camera>(this.Raycaster.Cameras);
				cams.Add (newCamera);
				this.Raycaster.Cameras = cams.ToArray ();
			}
		}
		
		public virtual void EnableTouches (bool enable)
		{
			this.enableTouches = enable;
		}
	}
}

/*
 * Runs a tutorial window step by step: Init reads the active tutorial data from TutorialManager,
 * shows the sprite of the speaking character and starts the first step. Each step clones the
 * gesture prefab whose Id matches the step's GestureId, parents it under this window and sets the
 * step's localized text. Tap and swipe input from InputManager is forwarded to that current
 * gesture, whose EndEvent calls NextStep through TutorialManager. NextStep destroys the current
 * gesture, advances ActualStep, and either builds the next gesture or ends the tutorial. Gestures
 * call back into ShowArrow to orient and animate the swipe arrow.
 */
using UnityEngine;
using ElvaLia;
using UnityEngine.UI;

namespace Eltanix.TutorialSystem
{
    /// <summary>
    /// This Class identifies the tutorial event that populates the screen with the tutorial data information.
    /// </summary>
    public class GameTutorialEvent : UIWindowController
    {
        /// <summary>
        /// Step count cached once in Init; NextStep compares ActualStep against this value, not the
        /// live list.
        /// </summary>
        protected int Steps;
        /// <summary>
        /// Index into TutorialInstance.Steps, reset to 0 by Init and advanced only by NextStep.
        /// </summary>
        protected int ActualStep;
        protected TutorialData TutorialInstance;
        /// <summary>
        /// The gesture clone that currently receives forwarded input; null until StartTutorial
        /// runs.
        /// </summary>
        protected GestureTutorialEvent ActualGesture;
        /// <summary>
        /// Prefabs searched by GetGesture; every step's GestureId needs an entry with the same Id.
        /// </summary>
        public GestureTutorialEvent[] Gestures;
        public Text TutorialText;
        public GameObject ContinueButton;

        public GameObject GwenSprite;
        public GameObject BossSprite;
        public GameObject BenSprite;

        /// <summary>
        /// Trigger names passed to ArrowAnimator.SetTrigger by StartAnim; they have to match the
        /// trigger parameters of the animator's controller.
        /// </summary>
        public const string TRIGGER_UP = "up";
        public const string TRIGGER_DOWN = "down";
        public const string TRIGGER_LEFT = "left";
        public const string TRIGGER_RIGHT = "right";
        public const string GESTURE_EVENT_PATH = "GestureTutorialEvents/";

        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);
            // With no active tutorial data, Init does nothing beyond base.Init.
            if (TutorialManager.Instance.ActualTutorialData != null)
            {
                // An empty Gestures array is only logged; Init goes on.
                if (Gestures.Length <= 0)
                {
                    Debug.LogError("[GAME TUTORIAL EVENT]TutorialGestures are empty");
                }

                TutorialInstance = TutorialManager.Instance.ActualTutorialData;
                Steps = TutorialInstance.Steps.Count;

                // The continue button is only switched on here, when the first step waits for the
                // Continue gesture; it is never hidden in this method.
                if (ContinueButton != null && TutorialInstance != null && Steps > 0 && TutorialInstance.Steps[0].GestureId == TutorialGestureEnum.Continue)
                {
                    ContinueButton.SetActive(true);
                }

                ActualStep = 0;
                // All three sprites are hidden first, so exactly one shows for Gwen, Ben or Boss
                // and none for any other character value.
                if (GwenSprite != null && BossSprite != null && BenSprite != null)
                {
                    TutorialCharacterType CharacterType = (TutorialCharacterType)TutorialInstance.Character;
                    BenSprite.SetActive(false);
                    GwenSprite.SetActive(false);
                    BossSprite.SetActive(false);
                    switch(CharacterType) {
                        case TutorialCharacterType.Gwen:
                            GwenSprite.SetActive(true);
                            break;
                        case TutorialCharacterType.Ben:
                            BenSprite.SetActive(true);
                            break;
                        case TutorialCharacterType.Boss:
                            BossSprite.SetActive(true);
                            break;

                    }
                }
                StartTutorial();
            }
        }

        /// <summary>
        /// Sets the necessary events until this GUI is enabled.
        /// </summary>
        protected override void OnEnable()
        {
            // Input is forwarded to the current gesture only while this window is enabled.
            BindEvents();
        }

        /// <summary>
        /// Restores the events until this GUI is disabled.
        /// </summary>
        protected override void OnDisable()
        {
            UnBindEvents();
        }

        /// <summary>
        /// Binds to events.
        /// </summary>
        public override void BindEvents()
        {
            InputManager.Tap += SingleTap;
            InputManager.SwipeLeft += MoveLeft;
            InputManager.SwipeRight += MoveRight;
            InputManager.SwipeUp += MoveUp;
            InputManager.SwipeDown += MoveDown;
        }

        /// <summary>
        /// Unbinds from events.
        /// </summary>
        public override void UnBindEvents()
        {
            InputManager.Tap -= SingleTap;
            InputManager.SwipeLeft -= MoveLeft;
            InputManager.SwipeRight -= MoveRight;
            InputManager.SwipeUp -= MoveUp;
            InputManager.SwipeDown -= MoveDown;
        }

        /// <summary>
        /// Inits the controllers.
        /// This is not implemented because some events used for the tutorial are contained into the main gui.
        /// </summary>
        /// <param name="forceLoad">if set to <c>true</c> [force load].</param>
        public override void InitControllers(bool forceLoad = false)
        {
        }

        /// <summary>
        /// Singles the tap.
        /// </summary>
        /// <param name="obj">The object.</param>
        public virtual void SingleTap(ElvaLia.InputEventArgs obj)
        {
            if (ActualGesture != null)
            {
                ActualGesture.OnTap();
            }
        }

        /// <summary>
        /// Moves the left.
        /// </summary>
        /// <param name="obj">The object.</param>
        public virtual void MoveLeft(ElvaLia.InputEventArgs obj)
        {
            if (ActualGesture != null)
            {
                ActualGesture.OnSwipeLeft();
            }
        }

        /// <summary>
        /// Moves the right.
        /// </summary>
        /// <param name="obj">The object.</param>
        public virtual void MoveRight(ElvaLia.InputEventArgs obj)
        {
            if (ActualGesture != null)
            {
                ActualGesture.OnSwipeRight();
            }
        }

        /// <summary>
        /// Moves the down.
        /// </summary>
        /// <param name="obj">The object.</param>
        public virtual void MoveDown(ElvaLia.InputEventArgs obj)
        {
            if (ActualGesture != null)
            {
                ActualGesture.OnSwipeDown();
            }
        }

        /// <summary>
        /// Moves the up.
        /// </summary>
        /// <param name="obj">The object.</param>
        public virtual void MoveUp(ElvaLia.InputEventArgs obj)
        {
            if (ActualGesture != null)
            {
                ActualGesture.OnSwipeUp();
            }
        }

        /// <summary>
        /// Starts the tutorial.
        /// </summary>
        public virtual void StartTutorial()
        {
            // Relies on Init having set ActualStep to 0 and on the tutorial having at least one
            // step.
            ActualGesture = GetGesture((int)TutorialInstance.Steps[ActualStep].GestureId);
            float pauseTime = TutorialInstance.Steps[ActualStep].PauseDelay;

            // A positive PauseDelay defers the pause through Invoke while the gesture and text
            // appear at once; with PauseDelay 1.5 the game keeps running for 1.5 s.
            if (pauseTime > 0)
            {
                Invoke("PauseGame", pauseTime);
            }
            else
            {
                PauseGame();
            }

            // Gives the gesture this window as its parent event, which also triggers its arrow
            // display.
            ActualGesture.Init(this);
            string textId = TutorialInstance.Steps[ActualStep].TextId;

            Ben10GameManager.Instance.LanguageManager.ChangeTextValueByTextId(textId, TutorialText, true);
        }

        /// <summary>
        /// Pauses the game.
        /// </summary>
        public virtual void PauseGame()
        {
            // The index is checked again because a delayed Invoke may run after NextStep has moved
            // ActualStep, even past the last step; the pause flag then comes from whichever step
            // is current.
            if (TutorialInstance != null && TutorialInstance.Steps != null && TutorialInstance.Steps.Count > ActualStep && ActualStep >= 0)
            {
                TutorialStepData step = TutorialInstance.Steps[ActualStep];

                if (step != null)
                {
                    Ben10GameManager.Instance.PauseGame(step.PauseGame);
                }
            }
        }

        /// <summary>
        /// Continues with the next step in the tutorial.
        /// </summary>
        public virtual void NextStep()
        {
            // Stays true unless the step being left asks to block input afterwards.
            bool restoreButtons = true;

            // Reads the step that is finishing, before ActualStep is incremented.
            if (TutorialInstance != null && TutorialInstance.Steps != null && TutorialInstance.Steps.Count > ActualStep)
            {
                TutorialStepData step = TutorialInstance.Steps[ActualStep];

                if (step != null && step.BlockInputAfterThisStep)
                {
                    restoreButtons = false;
                    Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.DisableListenEvent();
                }
            }

            // The old gesture is destroyed before the next one is cloned, so only one gesture
            // takes input.
            CleanTutorialEvent();
            ActualStep++;

            // With Steps = 3, finishing index 2 makes ActualStep 3, which fails this test and ends
            // the tutorial.
            if (Steps > ActualStep)
            {
                // Later steps do not apply PauseDelay or call PauseGame; only StartTutorial does.
                ActualGesture = GetGesture((int)TutorialInstance.Steps[ActualStep].GestureId);
                ActualGesture.Init(this);
                string textId = TutorialInstance.Steps[ActualStep].TextId;
                Ben10GameManager.Instance.LanguageManager.ChangeTextValueByTextId(textId, TutorialText, true);
            }
            else
            {
                // Decides whether the player controller gets its inputs back on unpause; false
                // when the final step blocked input.
                Ben10GameManager.Instance.Ben10PlayerManager.Ben10PlayerController.RestoreInputsWhenUnpaused = restoreButtons;
                TutorialManager.Instance.EndTutorial();
            }
        }

        /// <summary>
        /// Gets the Gesture event required to use into this tutorial event.
        /// </summary>
        /// <returns>The gesture.</returns>
        /// <param name="gestureId">Gesture identifier.</param>
        protected GestureTutorialEvent GetGesture(int gestureId)
        {
            GestureTutorialEvent instance = null;

            foreach (GestureTutorialEvent gesture in Gestures)
            {
                // The loop does not stop at the first match, so with duplicate Ids the last
                // matching prefab's clone is returned.
                if ((int)gesture.Id == gestureId)
                {
                    instance = (GestureTutorialEvent)Instantiate(gesture);
                }
            }

            // Parenting under this window keeps the gesture in the tutorial's hierarchy; as last
            // sibling it is drawn above the other UI children.
            instance.transform.parent = this.gameObject.transform;
            instance.transform.SetAsLastSibling();

            return instance;
        }

        /// <summary>
        /// Clean the current gesture event that is being used and show the next one.
        /// </summary>
        public void CleanTutorialEvent()
        {
            if (ActualGesture != null)
            {
                // Destroying the whole object also disables it, which runs the gesture's
                // UnBindEvents.
                Destroy(ActualGesture.gameObject);
            }
        }

        public void ShowArrow(TutorialGestureEnum gesture)
        {
            // Any gesture that is not a swipe leaves enable false, which hides the arrow.
            bool enable = false;
            float rotation = 0;

            switch (gesture)
            {
                case TutorialGestureEnum.SwipeDownEvent:
                    // Rotation is about the z axis with 0 meaning right, so 90 points up, -90 down
                    // and 180 left.
                    rotation = -90;
                    enable = true;
                    break;
                case TutorialGestureEnum.SwipeUpEvent:
                    rotation = 90;
                    enable = true;
                    break;
                case TutorialGestureEnum.SwipeLeftEvent:
                    rotation = 180;
                    enable = true;
                    break;
                case TutorialGestureEnum.SwipeRightEvent:
                    rotation = 0;
                    enable = true;
                    break;
                default:
                    enable = false;
                    break;
            }

            if (TutorialArrow != null)
            {
                TutorialArrow.gameObject.SetActive(enable);
                if (enable)
                {
                    TutorialArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));
                }
            }

            // The animation trigger is started even when no arrow object is assigned.
            StartAnim(gesture);
        }

        public GameObject TutorialArrow;
        public Animator ArrowAnimator;

        /// <summary>
        /// Starts the trigger animation for the arrows.
        /// </summary>
        /// <param name="gesture">Gesture.</param>
        protected void StartAnim(TutorialGestureEnum gesture)
        {
            if (ArrowAnimator != null)
            {
                string trigger = null;
                switch (gesture)
                {
                    case TutorialGestureEnum.SwipeDownEvent:
                        trigger = TRIGGER_DOWN;
                        break;
                    case TutorialGestureEnum.SwipeUpEvent:
                        trigger = TRIGGER_UP;
                        break;
                    case TutorialGestureEnum.SwipeLeftEvent:
                        trigger = TRIGGER_LEFT;
                        break;
                    case TutorialGestureEnum.SwipeRightEvent:
                        trigger = TRIGGER_RIGHT;
                        break;
                    default:
                        trigger = null;
                        break;
                }

                // Non-swipe gestures leave the animator as it is, neither enabling it nor setting
                // a trigger.
                if (trigger != null)
                {
                    ArrowAnimator.enabled = true;
                    ArrowAnimator.SetTrigger(trigger);
                }
            }
        }
    }
}

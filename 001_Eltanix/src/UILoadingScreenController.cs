/*
 * Loading overlay that persists across scene changes. Init keeps it alive, finds an Animator on
 * the same object if none is set, and puts a sprite from Resources on the text image. StartLoading
 * shows it and fires the In trigger. Stop fires Out and hides it one second later, or hides it at
 * once when there is no Animator.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UILoadingScreenController : UIWindowController
    {
        protected string LOADING_TEXT_PATH = "UI/Loading Texts/LoadingText";
        protected string LOADING_TEXT_DEFAULT_PATH = "UI/Loading Texts/LoadingText";

        public Image LoadingTextImage;

        public override void Init(bool forceLoad = false)
        {
            // Keeps the object across scene loads, so the same instance can be started and stopped
            // around each load.
            DontDestroyOnLoad(this);

            GetAnimator();
            GetLoadingText();

            base.Init(forceLoad);
        }

        public override void InitControllers(bool forceLoad = false)
        {
        }

        public virtual void StartLoading()
        {
            gameObject.SetActive(true);

            if (Animator != null)
            {
                // Re-enabled here because Hide switches the Animator off.
                Animator.enabled = true;
                Animator.SetTrigger("In");
            }
        }

        public virtual void Stop()
        {
            if (Animator != null)
            {
                Animator.SetTrigger("Out");

                // The one-second delay gives the Out animation time to play before the object is
                // deactivated. Hide is looked up by name.
                Invoke("Hide", 1);
            }
            else
            {
                Hide();
            }
        }

        public override void Hide()
        {
            if (Animator != null)
            {
                Animator.enabled = false;
            }

            gameObject.SetActive(false);
        }

        protected void GetLoadingText()
        {
            Sprite textSprite = Resources.Load<Sprite>(LOADING_TEXT_PATH);

            // Resources.Load returns null for a missing asset, so the fallback path is tried next.
            // If both loads miss, the image keeps its current sprite.
            if (textSprite == null)
            {
                textSprite = Resources.Load<Sprite>(LOADING_TEXT_DEFAULT_PATH);
            }

            if (LoadingTextImage!= null && textSprite != null)
            {
                LoadingTextImage.overrideSprite = textSprite;
            }
        }

        protected void GetAnimator()
        {
            if (Animator == null)
            {
                Animator _animator = GetComponent<Animator>();

                if (_animator != null)
                {
                    Animator = _animator;
                }
            }
        }

        public virtual void UpdateLoadingState(float progress)
        {
            // progress is a fraction; for example, 0.5 is logged as 50%.
            Debug.Log("Loading... " + progress * 100 + "%");
        }
    }
}

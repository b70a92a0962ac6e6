/*
 * Language picker window. It finds the list entry whose Language matches, marks it selected while
 * clearing the others, and places a selector marker on it. For a user choice it also applies the
 * language through the game manager's language manager. The current language is highlighted half a
 * second after initialization. The marker either jumps to the entry or glides there in a
 * coroutine; IsMoving keeps only one coroutine running, and later calls just retarget it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Eltanix
{
    public class UILanguageSelectionController : UIWindowController
    {
        public RectTransform Selector;
        public float SelectorSpeed = 1;
        public bool LinearMove = false;

        public List<UILanguageElementController> Languages;

        protected Vector3 SelectorTargetPosition;

        protected bool IsMoving;

        public override void Init(bool forceLoad = false)
        {
            base.Init(forceLoad);
        }

        public override void InitControllers(bool forceLoad = false)
        {
            // Invoke finds the method by its name string, so renaming SelectCurrentLanguage
            // silently stops this call.
            Invoke("SelectCurrentLanguage", 0.5f);
        }

        public void SelectLanguage(int languageInt)
        {
            // The int comes from a UI event and is cast without a range check. An unmatched value
            // finds no element, so the marker stays put, but ChangeLanguage still runs.
            Language language = (Language)languageInt;
            UILanguageElementController languageElement = GetLanguageElement(language);

            MoveSelectorToLanguage(languageElement, true);
            ChangeLanguage(language);
        }

        protected void SelectCurrentLanguage()
        {
            Language language = Ben10GameManager.Instance.LanguageManager.CurrentLanguage;

            UILanguageElementController languageElement = GetLanguageElement(language);

            DeselectAllButtons();
            languageElement.Select();

            MoveSelectorToLanguage(languageElement, true);
        }

        protected void MoveSelectorToLanguage(UILanguageElementController languageElement, bool instantAction = false)
        {
            if (languageElement != null)
            {
                DeselectAllButtons();

                languageElement.Select();

                // Kept in a field so that a glide already in progress picks up the new target
                // mid-move.
                SelectorTargetPosition = languageElement.transform.position;

                if (instantAction)
                {
                    if (Selector != null)
                    {
                        Selector.gameObject.SetActive(true);
                        Selector.transform.position = SelectorTargetPosition;
                    }
                }
                else
                {
                    // If a glide is running, it keeps going toward the updated target instead of a
                    // second coroutine being started.
                    if (!IsMoving)
                    {
                        IsMoving = true;

                        StartCoroutine(MoveSelectorCoroutine());
                    }
                }
            }
        }

        protected void ChangeLanguage(Language language)
        {
            Ben10GameManager.Instance.LanguageManager.ApplyNewLanguage(language, true);
        }

        protected UILanguageElementController GetLanguageElement(Language language)
        {
            UILanguageElementController foundLanguageElement = null;

            // Returns the first non-null entry whose Language matches, or null if the list is
            // null, empty or has no match.
            if (Languages != null && Languages.Count > 0)
            {
                foreach (var languageElement in Languages)
                {
                    if (languageElement != null && languageElement.Language == language)
                    {
                        foundLanguageElement = languageElement;
                        break;
                    }
                }
            }

            return foundLanguageElement;
        }

        protected void DeselectAllButtons()
        {
            if (Languages != null && Languages.Count > 0)
            {
                foreach (var languageElement in Languages)
                {
                    languageElement.Deselect();
                }
            }
        }

        protected IEnumerator MoveSelectorCoroutine()
        {
            bool IsFinished = false;

            while (IsFinished == false)
            {
                var selectorPos = Selector.transform.position;

                // Within 0.3 units the marker snaps to the target and the loop ends, which also
                // keeps the eased mode from creeping toward it forever.
                if (Vector3.Distance(SelectorTargetPosition, selectorPos) < 0.3f)
                {
                    Selector.transform.position = SelectorTargetPosition;
                    IsFinished = true;
                }
                else
                {
                    var deltaMove = Vector3.zero;

                    if (LinearMove)
                    {
                        deltaMove = (SelectorTargetPosition - selectorPos).normalized * Time.deltaTime * SelectorSpeed;
                    }
                    else
                    {
                        // Eased mode moves a share of the remaining gap each frame. At speed 1 and
                        // 0.02 s per frame, a 10-unit gap closes by 0.2, while linear mode above
                        // moves a fixed 0.02 units.
                        deltaMove = (SelectorTargetPosition - selectorPos) * Time.deltaTime * SelectorSpeed;
                    }

                    Selector.transform.position += deltaMove;
                }

                yield return new WaitForEndOfFrame();
            }

            // Cleared only after arrival, so the next non-instant move can start a fresh
            // coroutine.
            IsMoving = false;

            yield return null;
        }
    }
}

/*
 * Shows either the terms text or the policy text. The static IsPolicy flag chooses each time the
 * window is enabled, and ShowPolicyOrTerms switches it directly and scrolls back to the top.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eltanix
{
    public class UITermsAndPolicyDetailController : UIWindowController
    {
        public ScrollRect Scroll;
        public GameObject TermsText;
        public GameObject PolicyText;

        public static bool IsPolicy = false;

        protected override void OnEnable()
        {
            base.OnEnable();

            TermsText.SetActive(!IsPolicy);
            PolicyText.SetActive(IsPolicy);
        }

        public void ShowPolicyOrTerms(bool policy)
        {
            if (Scroll != null)
            {
                // 1 is the top of a vertical ScrollRect. This method does not update IsPolicy, so
                // the next enable still uses the static flag.
                Scroll.verticalNormalizedPosition = 1;
            }

            TermsText.SetActive(!policy);
            PolicyText.SetActive(policy);
        }
    }
}

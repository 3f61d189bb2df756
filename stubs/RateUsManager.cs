// Stand-in for the rate-us asset's RateUsManager: keeps whether the rating window shows, shows or hides
// the window that the host hands it, and opens the store page or a mail link through Application.OpenURL.
using UnityEngine;

namespace TalroDor.VSRATE
{
    public static class RateUsManager
    {
        static bool visible;
        public static GameObject window;

        public static void ShowRateUsMessage()
        {
            ShowRateUs(true);
        }

        public static void ShowRateUs(bool show)
        {
            visible = show;
            if (window != null) window.SetActive(show);
            Debug.Log(show ? "rating window shown" : "rating window hidden");
        }

        public static bool RateUsIsVisible()
        {
            return visible;
        }

        public static void HideRateUsWindows()
        {
            ShowRateUs(false);
        }

        public static void OpenRateUsURL()
        {
            Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
            HideRateUsWindows();
        }

        public static void SendEmail()
        {
            Application.OpenURL("mailto:?subject=" + Application.bundleIdentifier);
            HideRateUsWindows();
        }
    }
}

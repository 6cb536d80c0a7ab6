// Stand-in for the StartApp ad SDK: no network and no ad network. A loaded ad is ready until shown;
// showing one prints that it was shown.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool ready;

        public static void init() { }

        public static void loadAd() => ready = true;

        public static void showAd()
        {
            if (!ready) return;
            ready = false;
            Console.WriteLine("StartApp: ad shown");
        }

        /// <summary>Shows a ready ad and returns true; false when none is ready, and the caller quits.</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            if (!ready) return false;
            showAd();
            return true;
        }
    }
}

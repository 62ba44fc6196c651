// A plain stand-in for the Appodeal ad SDK: shows no ads, logs each call with Debug.Log; an ad type
// counts as loaded once initialize was called with it.
using System;
using UnityEngine;

namespace AppodealAds.Unity.Common { }

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        [Flags]
        enum AdType { INTERSTITIAL = 1, BANNER_BOTTOM = 2, REWARDED_VIDEO = 4 }

        public const int INTERSTITIAL = (int)AdType.INTERSTITIAL;
        public const int BANNER_BOTTOM = (int)AdType.BANNER_BOTTOM;
        public const int REWARDED_VIDEO = (int)AdType.REWARDED_VIDEO;

        static int loaded;

        static bool Loaded(int adType) => (loaded & adType) == adType;

        public static void initialize(string appKey, int adTypes, bool consent)
        {
            // The real SDK starts loading ads over the network after initialize; here each type
            // passed in counts as loaded at once and stays loaded after show.
            loaded |= adTypes;
            Debug.Log($"Appodeal.initialize({appKey}, {(AdType)adTypes}, consent {consent})");
        }

        public static bool isLoaded(int adType)
        {
            bool isLoaded = Loaded(adType);
            Debug.Log($"Appodeal.isLoaded({(AdType)adType}): {isLoaded}");
            return isLoaded;
        }

        public static bool show(int adType)
        {
            bool shown = Loaded(adType);
            Debug.Log($"Appodeal.show({(AdType)adType}): {(shown ? "shown" : "not loaded")}");
            return shown;
        }

        public static void hide(int adType) => Debug.Log($"Appodeal.hide({(AdType)adType})");

        public static void disableLocationPermissionCheck() => Debug.Log("Appodeal.disableLocationPermissionCheck()");

        public static void disableNetwork(string network) => Debug.Log($"Appodeal.disableNetwork({network})");
    }
}

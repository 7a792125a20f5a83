// Stand-in for the ad service's SDK: no ad is fetched or shown. Once initialized and preloaded,
// ads count as ready; showing the banner prints that it shows, and showing any other ad prints
// that the rewarded ad plays and pays its reward at once.
using System;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string> AdRewardSuccessCallback;

        static bool initialized;
        static bool ready;
        static string bannerId;

        public static void SetIsAgeRestrictedUser(string isAgeRestricted) { }

        public static void SetUserGDPRConsentStatus(string status) { }

        public static void Initialize(string appId) { initialized = true; }

        public static void Initialize(string appId, string channelId) { initialized = true; }

        public static void SetBannerConfig(string id, string type, float x, float y, float width, float height, int refreshSeconds)
        {
            bannerId = id;
        }

        public static void PreloadAd() { ready = initialized; }

        public static bool CouldShowAd(string id) { return ready; }

        public static void ShowAd(string id)
        {
            if (id == bannerId)
            {
                Console.WriteLine("Banner ad shows: " + id);
                return;
            }
            Console.WriteLine("Rewarded ad plays: " + id);
            if (AdRewardSuccessCallback != null) AdRewardSuccessCallback(id);
        }
    }
}

// Stand-ins for the ad services (Unity Ads and the ad wrapper AdManager), which are not rebuilt: no ad
// is fetched; each ad shown is printed, and the rewarded video is always watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady() => initialized;

        public static void Show(ShowOptions options)
        {
            Console.WriteLine("(ad: rewarded video, watched to the end)");
            options.resultCallback(ShowResult.Finished);
        }
    }
}

public class AdManager
{
    public enum TypeAd { AdmobInterstitialAd }

    public static readonly AdManager Instance = new AdManager();

    public void ShowAds(TypeAd type) => Console.WriteLine("(ad: interstitial)");
}

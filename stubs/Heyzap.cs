// Stand-in for the Heyzap ad SDK, which can't be had here and is not rebuilt: no ad network. A fetch makes
// one ad available unless the host has turned fill off; a shown ad opens and is closed at once.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        /// <summary>The stand-in's own switch: off, fetches fail.</summary>
        public static bool fill = true;
        public static bool testSuiteShown;

        public static void start(string publisherId, int options) => Console.WriteLine("Ads started");
        public static void ShowMediationTestSuite() => testSuiteShown = true;
    }

    public class HZAd<TAd>
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;
        public static bool IsAvailable() => available;

        public static void Fetch()
        {
            available = HeyzapAds.fill;
            Tell(available ? "available" : "fetch_failed");
        }

        public static void Show()
        {
            if (!available)
            {
                Tell("failed");
                return;
            }
            available = false;
            Console.WriteLine(typeof(TAd).Name + " shown");
            Tell("show");
            Tell("hide");
        }

        static void Tell(string adState) => listener?.Invoke(adState, "default");
    }

    public class HZInterstitialAd : HZAd<HZInterstitialAd> { }

    public class HZIncentivizedAd : HZAd<HZIncentivizedAd> { }
}

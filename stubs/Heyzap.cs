// Stand-in for the Heyzap ad SDK: no ad network is reached. Fetch makes an ad available at once,
// Show prints that an ad was shown and tells the display listener what a real ad would.
using System;

namespace Heyzap
{
    /// <summary>What both ad kinds share; each kind keeps its own listener and availability.</summary>
    public class HZAd<TKind>
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener l) => listener = l;
        public static void Fetch() { available = true; listener?.Invoke("available", null); }
        public static bool IsAvailable() => available;
        internal static void Reset() { listener = null; available = false; }

        protected static void Show(string kind, params string[] states)
        {
            if (!available) { listener?.Invoke("failed", null); return; }
            available = false;
            Console.WriteLine("[Ad] " + kind + " shown");
            foreach (var state in states) listener?.Invoke(state, null);
        }
    }

    public class HZInterstitialAd : HZAd<HZInterstitialAd>
    {
        public static void Show() => Show("interstitial", "show", "hide");
    }

    public class HZIncentivizedAd : HZAd<HZIncentivizedAd>
    {
        public static void Show() => Show("incentivized", "incentivized_result_complete");
    }
}

// Stand-in for the Heyzap ad SDK: no ad network is reached. Fetch makes an ad available at once,
// Show prints that an ad was shown and tells the display listener what a real ad would.
using System;

namespace Heyzap
{
    public class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener l) => listener = l;
        public static void Fetch() { available = true; listener?.Invoke("available", null); }
        public static bool IsAvailable() => available;

        public static void Show()
        {
            if (!available) { listener?.Invoke("failed", null); return; }
            available = false;
            Console.WriteLine("[Ad] interstitial shown");
            listener?.Invoke("show", null);
            listener?.Invoke("hide", null);
        }
    }

    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener l) => listener = l;
        public static void Fetch() { available = true; listener?.Invoke("available", null); }
        public static bool IsAvailable() => available;

        public static void Show()
        {
            if (!available) { listener?.Invoke("failed", null); return; }
            available = false;
            Console.WriteLine("[Ad] incentivized shown");
            listener?.Invoke("incentivized_result_complete", null);
        }
    }
}

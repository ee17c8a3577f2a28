// Stand-in for the Heyzap ad SDK: only the calls that hyzaa makes. Each call prints itself with its
// arguments; no ad network is reached and no ad is shown.
using System;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options) => Console.WriteLine("HeyzapAds.start(" + publisherId + ", " + options + ")");
}

public static class HZInterstitialAd
{
    public static void show(string tag) => Console.WriteLine("HZInterstitialAd.show(" + tag + ")");
}

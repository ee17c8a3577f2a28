// Stand-in for the Leadbolt ad SDK (AppTrackerAndroid): only the calls that leadsbool makes. Each
// call prints itself with its arguments; no ad network is reached and no ad is shown.
using System;

public static class AppTrackerAndroid
{
    public static void loadModuleToCache(string placement) => Console.WriteLine("AppTrackerAndroid.loadModuleToCache(" + placement + ")");
    public static void startSession(string apiKey) => Console.WriteLine("AppTrackerAndroid.startSession(" + apiKey + ")");
    public static void loadModule(string placement) => Console.WriteLine("AppTrackerAndroid.loadModule(" + placement + ")");
}

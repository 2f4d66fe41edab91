// Stand-in for the Chartboost SDK: an ad service, not rebuilt. A cache fills at once while Fill is
// on (only a test switches it off); a show prints and uses the interstitial up.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        public static bool Fill = true;
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void Reset()
        {
            Fill = true;
            cached.Clear();
        }

        public static void cacheInterstitial(CBLocation location)
        {
            if (Fill)
            {
                cached.Add(location);
            }
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
            {
                Console.WriteLine("Chartboost: interstitial shown at " + location);
            }
        }
    }
}

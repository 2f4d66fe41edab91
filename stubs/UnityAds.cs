// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad service, not rebuilt. Ready once
// initialised while Fill is on (only a test switches it off); a show prints and, with options,
// reports Finished when an ad was ready, else Failed.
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
        public static bool Fill = true;
        public static bool isInitialized { get; private set; }

        public static void Reset()
        {
            Fill = true;
            isInitialized = false;
        }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Console.WriteLine("Unity Ads: initialised for " + gameId);
        }

        public static bool IsReady()
        {
            return isInitialized && Fill;
        }

        public static void Show()
        {
            Show("video", null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            bool ready = IsReady();
            if (ready)
            {
                Console.WriteLine("Unity Ads: " + placementId + " shown");
            }
            options?.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}

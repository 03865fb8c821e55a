// Stand-in for the Unity Ads package (UnityEngine.Advertisements). An ad service is not rebuilt: an ad
// shown is printed and answers Finished; only a test's own call sets another answer.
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
        public static bool isInitialized { get; private set; }
        /// <summary>What the next ads answer; tests set it.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Console.WriteLine($"[ads] initialized {gameId}{(testMode ? " in test mode" : "")}");
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine($"[ads] {placementId}: {result}");
            showOptions?.resultCallback?.Invoke(result);
        }

        internal static void Reset()
        {
            isInitialized = false;
            result = ShowResult.Finished;
        }
    }
}

// Stand-in for the Unity Ads plugin (UnityEngine.Advertisements). No ad service is reached: a zone
// is ready once the plugin is initialised, and a shown ad finishes at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        /// <summary>For a test's own call: zones that are not ready.</summary>
        public static readonly HashSet<string> NotReadyZones = new HashSet<string>();
        /// <summary>For a test's own call: what the next shown ads report.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        static Advertisement()
        {
            Host.Resetting += () => { initialized = false; NotReadyZones.Clear(); NextResult = ShowResult.Finished; };
        }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Unity Ads: initialised " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool isReady(string zoneId)
        {
            return initialized && !NotReadyZones.Contains(zoneId);
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Unity Ads: showing " + zoneId);
            if (options != null && options.resultCallback != null) options.resultCallback(NextResult);
        }
    }
}

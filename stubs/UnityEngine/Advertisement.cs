// Stand-in for Unity Ads (UnityEngine.Advertisements): readiness from $GAME_ADS_READY (default ready); an ad shown plays through to Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public string gamerSid { get; set; }
    }

    public class MetaData
    {
        readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

        public MetaData(string category) { this.category = category; }

        public string category { get; private set; }

        public void Set(string key, object value) { mValues[key] = value; }

        public object Get(string key) { return mValues.TryGetValue(key, out object v) ? v : null; }

        public IDictionary<string, object> Values() { return mValues; }

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var pair in mValues) parts.Add(pair.Key + "=" + pair.Value);
            return category + " {" + string.Join(", ", parts) + "}";
        }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static bool testMode { get; private set; }

        public static void Initialize(string gameId) { Initialize(gameId, false); }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Advertisement.testMode = testMode;
        }

        public static bool IsReady() { return IsReady(null); }

        public static bool IsReady(string placementId)
        {
            string v = Environment.GetEnvironmentVariable("GAME_ADS_READY");
            return string.IsNullOrEmpty(v) || v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public static void Show() { Show(null, null); }

        public static void Show(string placementId) { Show(placementId, null); }

        public static void Show(ShowOptions showOptions) { Show(null, showOptions); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            string zone = placementId ?? "defaultZone";
            ShowResult result;
            if (IsReady(placementId)) { Console.WriteLine("UnityAds: showing " + zone); result = ShowResult.Finished; }
            else { Console.WriteLine("UnityAds: " + zone + " is not ready"); result = ShowResult.Failed; }
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
        }

        public static void SetMetaData(MetaData metaData) { Console.WriteLine("UnityAds: metadata " + metaData); }

        internal static void Reset() { isInitialized = false; testMode = false; }
    }
}

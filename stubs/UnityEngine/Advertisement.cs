// Stand-in for Unity Ads (UnityEngine.Advertisements): readiness from $GAME_ADS_READY (default ready); an ad shown plays through to Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public class MetaData
    {
        readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

        readonly string mCategory;

        public MetaData(string category) { mCategory = category; }

        public void Set(string key, object value) { mValues[key] = value; }

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var pair in mValues) parts.Add(pair.Key + "=" + pair.Value);
            return mCategory + " {" + string.Join(", ", parts) + "}";
        }
    }

    public static class Advertisement
    {
        /// <summary>
        /// isSupported is always true and Initialize does nothing here, unlike Unity Ads, which
        /// checks the platform and starts the SDK.
        /// </summary>
        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId) { }

        public static bool IsReady(string placementId)
        {
            string v = Environment.GetEnvironmentVariable("GAME_ADS_READY");
            return string.IsNullOrEmpty(v) || v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result;
            if (IsReady(placementId)) { Console.WriteLine("UnityAds: showing " + placementId); result = ShowResult.Finished; }
            else { Console.WriteLine("UnityAds: " + placementId + " is not ready"); result = ShowResult.Failed; }
            // The callback runs before Show returns.
            showOptions.resultCallback(result);
        }

        public static void SetMetaData(MetaData metaData) { Console.WriteLine("UnityAds: metadata " + metaData); }
    }
}

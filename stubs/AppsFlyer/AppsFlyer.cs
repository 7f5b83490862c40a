// Stand-in for the AppsFlyer SDK (attribution): prints each event; there is no server for the keys.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
    }

    public static void setAppID(string appId)
    {
    }

    public static void init(string devKey, string callbackObjectName)
    {
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = string.Join(", ", eventValues.Select(kv => kv.Key + "=" + kv.Value));
        Debug.Log("AppsFlyer: " + eventName + " {" + values + "}");
    }
}

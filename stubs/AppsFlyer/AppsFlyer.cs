// Stand-in for the AppsFlyer SDK (attribution): keeps the keys and prints each event.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    private static string s_DevKey;
    private static string s_AppId;

    public static void setAppsFlyerKey(string key)
    {
        s_DevKey = key;
    }

    public static void setAppID(string appId)
    {
        s_AppId = appId;
    }

    public static void init(string devKey, string callbackObjectName)
    {
        s_DevKey = devKey;
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = eventValues == null ? "" : string.Join(", ", eventValues.Select(kv => kv.Key + "=" + kv.Value));
        Debug.Log("AppsFlyer: " + eventName + " {" + values + "}");
    }
}

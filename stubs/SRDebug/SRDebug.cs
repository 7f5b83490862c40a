// Stand-in for SRDebugger (the in-game bug report sheet): the sheet "opens" and reports success.
using System;
using UnityEngine;

public static class SRDebug
{
    private static readonly SRDebugService s_Instance = new SRDebugService();

    public static SRDebugService Instance { get { return s_Instance; } }
}

public class SRDebugService
{
    public void ShowBugReportSheet(Action<bool> onComplete = null, bool takeScreenshot = true, string descriptionContent = null)
    {
        Debug.Log("SRDebug: bug report sheet opened");
        if (onComplete != null)
        {
            onComplete(true);
        }
    }
}

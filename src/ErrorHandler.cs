using UnityEngine;

/// <summary>
/// Watches the log. The first error or exception sets errorOccurred (the game then ignores taps)
/// and shows the error message box with its message. It is kept across scene loads, so errors
/// while a scene is built are caught too.
/// </summary>
public class ErrorHandler : PersistentSingleton<ErrorHandler>
{
    private bool mErrorOccurred;
    private string mMessageToShow;

    public bool errorOccurred
    {
        get { return mErrorOccurred; }
    }

    private void OnEnable()
    {
        Application.logMessageReceived += HandleLogMessageReceived;
    }

    private void OnDisable()
    {
        Application.logMessageReceived -= HandleLogMessageReceived;
    }

    private void HandleLogMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (mErrorOccurred || (type != LogType.Error && type != LogType.Exception))
        {
            return;
        }

        mErrorOccurred = true;
        mMessageToShow = condition;
    }

    private void Update()
    {
        // The box is built here rather than inside the log call, so a failure while building it
        // cannot throw into the code that logged the error.
        if (mMessageToShow == null)
        {
            return;
        }

        string message = mMessageToShow;
        mMessageToShow = null;

        GameObject boxObject = new GameObject("ErrorMessageBox");
        boxObject.transform.SetParent(transform, false);
        boxObject.AddComponent<ErrorMessageBox>().Initialize(message, true);
    }
}

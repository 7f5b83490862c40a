using UnityEngine;

/// <summary>
/// Shows each tutorial hint at most once per save, as a callout.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
    /// <summary>
    /// If the tutorial has not been viewed, marks it viewed and shows its text at the world
    /// position (x, y). While another callout shows, nothing happens and nothing is marked, so the
    /// caller's next try can still show it.
    /// </summary>
    public void ShowTutorialOnlyTryOnce(TutorialType tutorialType, float x, float y)
    {
        PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;
        if (playerDataManager.TutorialHasBeenViewed(tutorialType) || Singleton<CalloutManager>.Instance.calloutIsShowing)
        {
            return;
        }

        playerDataManager.SetTutorialViewed(tutorialType);
        Singleton<CalloutManager>.Instance.ShowCallout(L.Get("Tutorial_{0}", tutorialType), x, y);
    }
}

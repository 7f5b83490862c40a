using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes. A cloud save waiting to be imported is applied first, so the new scene starts
/// from it.
/// </summary>
public class SceneManagerFentatra : PersistentSingleton<SceneManagerFentatra>
{
    /// <summary>
    /// withTransition asks for the engine's fade between scenes; the callers fade themselves and
    /// pass false, and the scene is loaded directly either way.
    /// </summary>
    public void ChangeScene(SceneType sceneType, bool withTransition)
    {
        Singleton<PlayerDataManager>.Instance.ImportPendingSaveDataIfAny();
        SceneManager.LoadScene(sceneType.ToString());
    }
}

/*
 * Holds what a dialog confirming a local or cloud save choice needs: minimal info about both
 * saves, whether the cloud copy is newer, whether this is the load-from-cloud case, and the
 * actions for the yes and no buttons.
 */
#define ENABLE_SESSION_LOG

using System;
using OBMENIA;

public class DialogDataLoadSaveCloudConfirmation : DialogDataBase
{
  public bool handlingLoadFromCloud = false;
  public GameSaveMinimalInfo localGameSaveInfo = null;
  public GameSaveMinimalInfo cloudGameSaveInfo = null;
  public bool cloudIsNewer = false;
  public Action buttonNoClicked = null;
  public Action buttonYesClicked = null;

  /// <summary>
  /// Unlike the buy dialog data, every argument is required and transitionType comes last.
  /// </summary>
  public DialogDataLoadSaveCloudConfirmation(
    bool handlingLoadFromCloud,
    GameSaveMinimalInfo localGameSaveInfo,
    GameSaveMinimalInfo cloudGameSaveInfo,
    bool cloudIsNewer,
    Action buttonNoClicked,
    Action buttonYesClicked,
    UiTransitionType transitionType)
  {
    this.prefabName = "DialogLoadSaveCloudConfirmation";

    this.handlingLoadFromCloud = handlingLoadFromCloud; 
    this.localGameSaveInfo = localGameSaveInfo;
    this.cloudGameSaveInfo = cloudGameSaveInfo;
    this.cloudIsNewer = cloudIsNewer;
    this.buttonNoClicked = buttonNoClicked;
    this.buttonYesClicked = buttonYesClicked;

    this.transitionType = transitionType;
  }
}

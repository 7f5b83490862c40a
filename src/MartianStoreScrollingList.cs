/*
 * Fills a vertical scrolling list with one item per Martian upgrade definition and keeps those
 * items updated with the player's marsbar total. While the list is enabled it listens for marsbar
 * changes and passes the new total to every item it created. Scrolling is disabled when the
 * content fits within the visible area.
 */
using System.Collections.Generic;
using UnityEngine;

public class MartianStoreScrollingList : BaseVerticalScrollingList {
  private List<MartianUpgradeListItem> mMartianUpgradeListItems = new List<MartianUpgradeListItem>();

  protected override void OnEnable() {
    base.OnEnable();
    PlayerDataManager.OnMarsbarsModified += HandleMarsbarsModified;
  }

  /// <summary>
  /// Detaches the handler added in OnEnable so a disabled list stops updating its items.
  /// </summary>
  private void OnDisable() {
    PlayerDataManager.OnMarsbarsModified -= HandleMarsbarsModified;
  }

  private void HandleMarsbarsModified(int totalMarsbars, int deltaMarsbars) {
    for (int i = 0; i < mMartianUpgradeListItems.Count; i++) {
      mMartianUpgradeListItems[i].MarsbarsModified(totalMarsbars);
    }
  }

  protected override void AddInitialItems() {
    foreach (DefMartianUpgrade martianUpgradeDef in Singleton<DefDataManager>.Instance.GetMartianUpgradeDefs()) {
      AddMartianUpgradeListItem(martianUpgradeDef);
    }

    if (contentLength < visibleAreaLength) {
      DisableScrolling();
    }
  }

  private void AddMartianUpgradeListItem(DefMartianUpgrade martianUpgradeDef) {
    MartianUpgradeListItem martianUpgradeListItem = Helpers.CreateInstance<MartianUpgradeListItem>(listItemPrefab, transform, true);
    martianUpgradeListItem.Initialize(martianUpgradeDef);
    AddItem(martianUpgradeListItem);
    mMartianUpgradeListItems.Add(martianUpgradeListItem);
  }
}

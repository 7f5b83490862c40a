using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lends the digger details popup one character per digger; a returned character is kept hidden
/// under the manager for the next popup.
/// </summary>
public class DiggerDetailsSpineManager : Singleton<DiggerDetailsSpineManager>
{
	private Dictionary<int, DiggerForDetailsPopup> mDiggers = new Dictionary<int, DiggerForDetailsPopup>();

	public DiggerForDetailsPopup GetDigger(int diggerDefId)
	{
		DiggerForDetailsPopup digger;
		// A character destroyed with its popup is made again.
		if (!mDiggers.TryGetValue(diggerDefId, out digger) || digger == null)
		{
			digger = new GameObject("DiggerForDetailsPopup_" + diggerDefId).AddComponent<DiggerForDetailsPopup>();
			mDiggers[diggerDefId] = digger;
		}
		digger.gameObject.SetActive(true);
		return digger;
	}

	public void ReturnDigger(int diggerDefId)
	{
		DiggerForDetailsPopup digger;
		if (mDiggers.TryGetValue(diggerDefId, out digger) && digger != null)
		{
			digger.transform.SetParent(transform, false);
			digger.gameObject.SetActive(false);
		}
	}
}

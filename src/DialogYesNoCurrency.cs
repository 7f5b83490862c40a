using TMPro;

/// <summary>
/// Asks whether to pay: beside the message, the currency's icon and the cost. Paying is left to
/// onYes.
/// </summary>
public class DialogYesNoCurrency : DialogYesNoBase
{
    public tk2dSprite currencySprite;
    public TextMeshPro costLabel;

    public override void SetData(IGuiData data)
    {
        base.SetData(data);

        DialogDataYesNoCurrency currencyData = (DialogDataYesNoCurrency)data;
        // Same icon names as the list items use, e.g. "icon_diamond".
        currencySprite.SetSprite("icon_" + currencyData.currencyType.ToString().ToLowerInvariant());
        costLabel.text = currencyData.cost.ToString();
    }
}

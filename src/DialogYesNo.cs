using TMPro;

/// <summary>
/// Asks a yes/no question under a title.
/// </summary>
public class DialogYesNo : DialogYesNoBase
{
    public TextMeshPro titleLabel;

    public override void SetData(IGuiData data)
    {
        base.SetData(data);
        titleLabel.text = ((DialogDataYesNo)data).title;
    }
}

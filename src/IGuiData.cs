/// <summary>
/// Marks the data handed to a popup's or dialog's SetData.
/// </summary>
public interface IGuiData
{
}

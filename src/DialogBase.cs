using UnityEngine;

/// <summary>
/// Base of every modal dialog. ModalDialogManager adds the dialog to a new object and calls SetData
/// once; the data stays readable (dialogData) until the dialog is destroyed.
/// </summary>
public class DialogBase : MonoBehaviour
{
    protected DialogDataBase dialogData { get; private set; }

    public virtual void SetData(IGuiData data)
    {
        dialogData = data as DialogDataBase;
    }

    protected virtual void OnDestroy()
    {
    }
}

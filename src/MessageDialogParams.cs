/// <summary>
/// Carries one message string for a dialog.
/// </summary>
public class MessageDialogParams : DialogParams
{
    public string msg;
}

/// <summary>
/// What a dialog is shown with.
/// </summary>
public class DialogParams
{
}

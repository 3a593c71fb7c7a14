/// <summary>
/// Carries nothing beyond DialogParams; only its type differs.
/// </summary>
public class BuyStarterPackDialogParams : DialogParams
{
}

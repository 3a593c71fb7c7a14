/// <summary>
/// Index into DialogManager.dialogs.
/// </summary>
public enum DialogIndex
{
    MessageDialog,
    AchievementDialog,
    BuyStarterPackDialog,
    DailyLoginDialog,
    ExitGameDialog
}

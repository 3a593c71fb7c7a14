/// <summary>
/// Index into ViewManager.views.
/// </summary>
public enum ViewIndex
{
    MenuView,
    SelectModeView,
    ShopView,
    TutorialView,
    SettingView,
    CasinoView
}

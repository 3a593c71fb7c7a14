using UnityEngine;

/// <summary>
/// Holds the scene's views by ViewIndex and shows one at a time.
/// </summary>
public class ViewManager : SingletonMono<ViewManager>
{
    public View[] views;
    public View currentView;

    /// <summary>
    /// Walks the shown view out and the new one in.
    /// </summary>
    public static void SwitchView(ViewIndex index)
    {
        ViewManager manager = SingletonMono<ViewManager>.Instance;
        if (manager.currentView != null)
        {
            manager.currentView.WalkedOut();
            manager.currentView.gameObject.SetActive(false);
        }
        View view = manager.views[(int)index];
        manager.currentView = view;
        view.gameObject.SetActive(true);
        if (view.PreWalkIn())
        {
            view.Setup(new ViewParams());
            view.WalkedIn();
        }
    }
}

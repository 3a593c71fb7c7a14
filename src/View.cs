using UnityEngine;

/// <summary>
/// A screen of the menu. ViewManager shows one at a time: PreWalkIn, Setup, then WalkedIn.
/// </summary>
public class View : MonoBehaviour
{
    public virtual void Setup(ViewParams viewParams)
    {
    }

    public virtual void Refresh()
    {
    }

    /// <summary>
    /// False stops the view from being set up and walked in.
    /// </summary>
    public virtual bool PreWalkIn()
    {
        return true;
    }

    /// <summary>
    /// The loading view that covered the switch fades out.
    /// </summary>
    public virtual void WalkedIn()
    {
        SingletonMono<GlobalGUI>.Instance.loadUIView.EndLoadView();
    }

    public virtual void WalkedOut()
    {
    }
}

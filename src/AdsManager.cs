using System;

/// <summary>
/// The scene's side of the ad service: it starts AdsFyber, runs its request loops and passes on
/// its offer wall.
/// </summary>
public class AdsManager : SingletonMono<AdsManager>
{
    public enum AdsVideoEndError
    {
        None,
        UserCancel
    }

    /// <summary>
    /// Told whether an offer wall is ready, whenever that may have changed.
    /// </summary>
    public Action<bool> OnOfferRewardAvaiable;

    void OnEnable()
    {
        AdsFyber.Instance.OnEnable();
    }

    void OnDisable()
    {
        AdsFyber.Instance.OnDisable();
    }

    public void Init()
    {
        AdsFyber.Instance.Init(available => { }, available =>
        {
            if (OnOfferRewardAvaiable != null)
            {
                OnOfferRewardAvaiable(available);
            }
        });
    }

    public bool IsOfferWallAvaiable()
    {
        return AdsFyber.Instance.IsOfferWallAvaiable();
    }

    public bool ShowOfferWall(Action<int> callback)
    {
        return AdsFyber.Instance.ShowOfferWall(callback);
    }
}

/*
 * Wraps the Fyber plugin to load and show three ad formats: rewarded video, interstitial and offer
 * wall. Init starts the SDK and can launch three polling coroutines. The Fyber events subscribed
 * in OnEnable fill or clear one cached Ad per format. A single _isRequesting flag is shared by all
 * formats, so only one request of any kind is in flight at a time. Rewarded-video and offer-wall
 * results return to callers through stored one-shot callbacks, and offer-wall coins come from a
 * currency request made after the wall finishes.
 */
using System.Collections;
using System.Collections.Generic;
using FyberPlugin;
using UnityEngine;
using Application = UnityEngine.Application;

public class AdsFyber : Singleton<AdsFyber>
{
    /// <summary>
    /// Shared by all three formats; a request for any format blocks the others until an available,
    /// not-available or fail event clears it.
    /// </summary>
    private bool _isRequesting = false;
    /// <summary>
    /// Combined with += in Init, so calling Init twice makes each event report to both subscribers.
    /// </summary>
    private System.Action<bool> _rewardVideoAvailableCallback;
    private System.Action<bool> _offerWallAvailableCallback;
    private Ad _rewardVideo;
    private Ad _interstitial;
    private Ad _offerWall;
    /// <summary>
    /// Pending while a rewarded video plays; a non-null value also blocks new rewarded-video
    /// requests in CanRequestRewardVideo.
    /// </summary>
    private System.Action<AdsManager.AdsVideoEndError> _rewardVideoCallback;
    /// <summary>
    /// Set when the offer wall is shown, then fired once by either a currency response or a
    /// currency error.
    /// </summary>
    private System.Action<int> _offerwallCallback;
    /// <summary>
    /// Read only inside Init, so changing it afterwards has no effect on polling.
    /// </summary>
    public bool AutoRequestAds = true;

    public void Init(System.Action<bool> rewardVideoAvailableCallback, System.Action<bool> offerWallAvailableCallback)
    {
        string appId = string.Empty;
        string securityToken = string.Empty;
        // The app id and token are decoded at runtime; only the app id is checked before starting.
        appId = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("141,27,165,250,132,94,72,172,18,163,236,250,108,26,8,199,83,15,224,107,231,180,98,18,33,183,54,160,127,50,70,185,1,2,47,26,64,9,222,47,236,96,105,33,131,141,34,171,87,44,22,43,154,19,24,228,134,183,92,108,117,189,45,249,116,237,41,10,171,20,204,245,6,123,146,10,184,172,153,73,233,155,181,108,62,66,223,210,53,38,198,160,81,21,183,40,204,157,9,9,41,186,63,146,125,110,29,40,128,133,194,149,162,239,115,215,62,236,221,69,38,90,84,123,84,184,24,218", true);
        securityToken = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("50,232,109,88,141,56,199,11,181,206,201,201,19,232,180,91,0,10,246,14,96,173,63,124,232,112,146,121,154,241,134,132,118,193,88,11,198,149,249,151,96,169,123,217,219,180,197,221,92,232,35,67,96,14,91,246,106,216,95,252,36,235,179,181,109,89,0,131,133,32,107,125,171,92,148,180,141,191,64,176,235,194,196,76,176,29,62,6,110,86,113,248,128,146,124,9,245,205,224,157,206,54,224,208,216,133,159,71,45,90,250,32,4,34,107,77,115,204,108,62,70,231,74,134,26,180,160,163", true);
        // An empty app id returns before callbacks are stored, the SDK is started or polling
        // begins.
        if (appId == string.Empty)
        {
            return;
        }

        _rewardVideoAvailableCallback += rewardVideoAvailableCallback;
        _offerWallAvailableCallback += offerWallAvailableCallback;
        FyberPlugin.Settings fyberSettings = Fyber
            .With(appId)
            .WithSecurityToken(securityToken)
            .Start();

        // The coroutines run on the AdsManager instance, so they depend on that object's lifetime.
        if (AutoRequestAds)
        {
            SingletonMono<AdsManager>.Instance.StartCoroutine(RequestRewardVideoAuto());
            SingletonMono<AdsManager>.Instance.StartCoroutine(RequestInterstitialAuto());
            SingletonMono<AdsManager>.Instance.StartCoroutine(RequestOfferWallAuto());
        }
    }

    public void OnCurrencyErrorResponse(VirtualCurrencyErrorResponse vcsError)
    {
        // Reports the fixed value 5 and clears the callback so a later currency success cannot
        // fire it again.
        if (_offerwallCallback != null)
        {
            _offerwallCallback(5);
            _offerwallCallback = null;
        }
    }

    /// <summary>
    /// Mirrors OnEnable exactly, so enable/disable pairs never leave duplicate handlers.
    /// </summary>
    public void OnDisable()
    {
        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdNotAvailable -= OnAdNoAvailable;
        FyberCallback.RequestFail -= OnRequestFail;
        FyberCallback.NativeError -= OnNativeError;
        FyberCallback.AdStarted -= OnAdStart;
        FyberCallback.AdFinished -= OnAdFinished;
        FyberCallback.VirtualCurrencySuccess -= OnCurrencyResponse;
        FyberCallback.VirtualCurrencyError -= OnCurrencyErrorResponse;
    }

    private void OnNativeError(string s)
    {
    }

    public void OnEnable()
    {
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNoAvailable;
        FyberCallback.RequestFail += OnRequestFail;
        FyberCallback.NativeError += OnNativeError;
        FyberCallback.AdStarted += OnAdStart;
        FyberCallback.AdFinished += OnAdFinished;
        FyberCallback.VirtualCurrencySuccess += OnCurrencyResponse;
        FyberCallback.VirtualCurrencyError += OnCurrencyErrorResponse;
    }

    /// <summary>
    /// Fires both availability callbacks on every event, whatever the format. For example, a new
    /// interstitial still re-reports the current reward-video and offer-wall states.
    /// </summary>
    private void OnAdAvailable(Ad ad)
    {
        switch (ad.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                _rewardVideo = ad;
                break;
            case AdFormat.INTERSTITIAL:
                _interstitial = ad;
                break;
            case AdFormat.OFFER_WALL:
                _offerWall = ad;
                break;
        }

        _isRequesting = false;
        _rewardVideoAvailableCallback(_rewardVideo != null);
        _offerWallAvailableCallback(_offerWall != null);
    }

    private void OnAdNoAvailable(AdFormat format)
    {
        switch (format)
        {
            case AdFormat.REWARDED_VIDEO:
                _rewardVideo = null;
                break;
            case AdFormat.INTERSTITIAL:
                _interstitial = null;
                break;
            case AdFormat.OFFER_WALL:
                _offerWall = null;
                break;
        }

        // Clearing the flag here lets a polling loop request another format on its next pass.
        _isRequesting = false;
        _rewardVideoAvailableCallback(_rewardVideo != null);
        _offerWallAvailableCallback(_offerWall != null);
    }

    private void OnRequestFail(RequestError requestError)
    {
        // Only the flag is reset; the slot stays null, so the polling loop retries on a later
        // cycle.
        _isRequesting = false;
    }

    /// <summary>
    /// Clears the slot once an ad begins, so the same Ad is never started twice and the slot is
    /// free to request again.
    /// </summary>
    private void OnAdStart(Ad ad)
    {
        switch (ad.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                _rewardVideo = null;
                break;
            case AdFormat.INTERSTITIAL:
                _interstitial = null;
                break;
            case AdFormat.OFFER_WALL:
                _offerWall = null;
                break;
        }
    }

    private IEnumerator RequestRewardVideoAuto()
    {
        // Timing: first check after 10 s. If a request is sent, the next check comes 10 s later;
        // if blocked, it comes 25 s later. So a blocked loop rechecks at 10, 35, 60 s.
        yield return new WaitForSecondsRealtime(10);
        while (true)
        {
            if (!CanRequestRewardVideo())
            {
                yield return new WaitForSecondsRealtime(25);
                continue;
            }

            RequestRewardVideo();
            yield return new WaitForSecondsRealtime(10);
        }
    }

    private bool CanRequestRewardVideo()
    {
        // Needs network, no request in flight, no cached video, and no video still awaiting its
        // result callback.
        return Application.internetReachability != NetworkReachability.NotReachable && !_isRequesting && _rewardVideo == null && _rewardVideoCallback == null;
    }

    private void RequestRewardVideo()
    {
        if (!CanRequestRewardVideo())
        {
            return;
        }

        // Set before Request so a second caller in the same frame is refused.
        _isRequesting = true;
        var requester = RewardedVideoRequester.Create();
        requester.Request();
    }

    private void OnAdFinished(AdResult message)
    {
        var returnvid = AdsManager.AdsVideoEndError.UserCancel;
        // For interstitial and offer-wall results, a non-OK status ends handling here. Rewarded
        // video always continues.
        if (message.Status != AdStatus.OK && message.AdFormat != AdFormat.REWARDED_VIDEO)
        {
            return;
        }

        // A rewarded video reports back whatever its status, so its callback never stays pending.
        switch (message.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                // The reward counts only for an OK result whose plugin message equals this exact
                // string; anything else reports UserCancel.
                if (message.Status == AdStatus.OK && message.Message == Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("154,96,245,165,239,11,102,74,19,177,120,113,120,124,11,60,206,10,102,181,162,108,215,56,219,84,20,19,176,247,54,162,89,140,107,52,13,149,204,220,43,223,80,90,93,145,170,165,200,219,78,93,144,192,250,221,68,242,226,95,114,239,18,89,33,250,105,125,219,74,17,103,151,26,159,87,48,93,59,180,107,189,113,53,162,18,150,228,109,243,111,31,12,43,79,112,239,103,234,100,170,53,61,100,165,14,30,138,85,253,7,151,97,91,97,249,106,123,51,241,104,120,221,105,61,92,46,46", true))
                {
                    returnvid = AdsManager.AdsVideoEndError.None;
                }

                if (_rewardVideoCallback != null)
                {
                    _rewardVideoCallback(returnvid);
                    _rewardVideoCallback = null;
                }

                // Requests the next video right after the callback is cleared, because a pending
                // callback would otherwise make CanRequestRewardVideo refuse.
                RequestRewardVideo();
                break;
            case AdFormat.INTERSTITIAL:
                break;
            case AdFormat.OFFER_WALL:
                // The currency result arrives later through OnCurrencyResponse or
                // OnCurrencyErrorResponse.
                RequestVirtualCurrency();
                break;
        }
    }

    /// <summary>
    /// Returns true when playback starts, and the callback then fires from OnAdFinished.
    /// </summary>
    public bool PlayRewardVideo(System.Action<AdsManager.AdsVideoEndError> callback)
    {
        if (_rewardVideo != null)
        {
            _rewardVideoCallback = callback;
            _rewardVideo.Start();
            return true;
        }

        // With no cached video, a request is attempted and the callback is invoked synchronously
        // with UserCancel.
        RequestVideo();
        if (callback != null)
        {
            callback(AdsManager.AdsVideoEndError.UserCancel);
        }

        return false;
    }

    public bool IsVideoAvaiable()
    {
        return _rewardVideo != null;
    }


    public void RequestVideo()
    {
        RequestRewardVideo();
    }

    private bool CanRequestInterstitial()
    {
        return Application.internetReachability != NetworkReachability.NotReachable && !_isRequesting && _interstitial == null;
    }

    private void RequestInterstitial()
    {
        if (!CanRequestInterstitial())
        {
            return;
        }

        _isRequesting = true;
        var requester = InterstitialRequester.Create();
        requester.Request();
    }

    private IEnumerator RequestInterstitialAuto()
    {
        // Slower cadence than the other loops: 10 s initial wait, then 20 s after a request or 45
        // s when blocked.
        yield return new WaitForSecondsRealtime(10);
        while (true)
        {
            if (!CanRequestInterstitial())
            {
                yield return new WaitForSecondsRealtime(45);
                continue;
            }

            RequestInterstitial();
            yield return new WaitForSecondsRealtime(20);
        }
    }

    public bool IsInterstitialAvaiable()
    {
        return _interstitial != null;
    }

    public bool ShowInterstitial()
    {
        if (_interstitial != null)
        {
            _interstitial.Start();
            // Cleared here as well as in OnAdStart, so IsInterstitialAvaiable turns false
            // immediately after the call.
            _interstitial = null;
            return true;
        }

        return false;
    }


    private IEnumerator RequestOfferWallAuto()
    {
        yield return new WaitForSecondsRealtime(10);
        while (true)
        {
            if (!CanRequestOfferWall())
            {
                yield return new WaitForSecondsRealtime(25);
                continue;
            }

            RequestOfferWall();
            yield return new WaitForSecondsRealtime(10);
        }
    }

    private bool CanRequestOfferWall()
    {
        return Application.internetReachability != NetworkReachability.NotReachable && !_isRequesting && _offerWall == null;
    }

    private void RequestOfferWall()
    {
        if (!CanRequestOfferWall())
        {
            return;
        }

        _isRequesting = true;
        // Uses the same shared flag as the other formats, so an offer-wall request waits for any
        // pending video or interstitial request.
        var requester = OfferWallRequester.Create().CloseOnRedirect(true);
        requester.Request();
    }

    public bool ShowOfferWall(System.Action<int> callback)
    {
        if (_offerWall != null)
        {
            _offerWall.Start();
            // Stored after Start, and the slot is nulled so the wall must be requested again
            // before it can be reshown.
            _offerwallCallback = callback;
            _offerWall = null;
            return true;
        }

        // A failed show only triggers a request; the callback is not stored and is never called.
        RequestOfferWall();

        return false;
    }

    public void OnCurrencyResponse(VirtualCurrencyResponse response)
    {
        // Compares the latest transaction id with the one saved in PlayerPrefs. A response
        // repeating the saved id does nothing, so the same transaction is not credited twice.
        if (PlayerPrefs.GetString(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("73,118,180,1,179,227,45,200,242,190,188,104,207,249,47,190,6,68,124,138,226,4,5,234,237,167,188,220,201,135,12,97,65,95,211,26,231,174,187,147,85,113,82,252,158,106,134,214,4,129,44,45,91,23,151,45,6,200,124,246,46,17,54,67,213,107,63,36,132,82,167,204,5,191,152,174,152,245,94,180,218,250,196,103,138,100,19,237,145,202,127,119,77,177,30,98,26,122,115,93,40,84,204,109,171,49,128,102,224,103,27,119,183,243,45,24,38,225,11,211,100,98,99,214,25,16,116,229", true), string.Empty) != response.LatestTransactionId)
        {
            // Saved before the callback fires, so the id is recorded even when no callback is
            // pending.
            PlayerPrefs.SetString(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("165,46,135,50,199,147,213,247,198,114,193,48,117,37,95,18,244,196,54,60,22,14,34,199,195,232,51,130,227,72,239,202,185,87,183,153,184,241,169,224,226,224,17,3,211,35,104,166,208,138,82,239,76,129,150,179,121,152,33,46,58,213,124,234,70,124,61,175,134,79,75,92,106,18,172,106,204,43,152,227,90,116,244,68,3,105,214,107,155,137,58,205,209,10,49,139,229,81,109,69,7,67,47,41,43,46,208,151,250,38,114,117,74,3,188,175,245,13,186,251,233,247,84,76,249,37,191,219", true), response.LatestTransactionId);

            if (_offerwallCallback != null)
            {
                // The callback receives the coin delta from this response and then clears, so it
                // reports at most once.
                _offerwallCallback((int)response.DeltaOfCoins);
                _offerwallCallback = null;
            }
        }
    }

    private void RequestVirtualCurrency()
    {
        // Made only from OnAdFinished for a successful offer wall; it does not touch
        // _isRequesting.
        var requester = VirtualCurrencyRequester.Create();
        requester.Request();
    }

    public bool IsOfferWallAvaiable()
    {
        return _offerWall != null;
    }
}

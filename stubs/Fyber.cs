// Stand-in for the Fyber ad SDK (FyberPlugin), an ad service that is not rebuilt. A request is
// answered through FyberCallback on a later frame with an ad of that format; starting an ad
// reports it started, then finished with the status and closing message the host set; a
// currency request answers with the response the host queued, or with VirtualCurrencyError when
// none is queued.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat
    {
        OFFER_WALL,
        REWARDED_VIDEO,
        INTERSTITIAL
    }

    public enum AdStatus
    {
        OK,
        Error
    }

    public sealed class Settings
    {
    }

    public sealed class Fyber
    {
        internal static bool started;

        /// <summary>
        /// The app ID here, and the security token below, are ignored, whereas the Fyber SDK uses
        /// them to identify the app.
        /// </summary>
        public static Fyber With(string appId) { return new Fyber(); }
        public Fyber WithSecurityToken(string securityToken) { return this; }

        public Settings Start()
        {
            started = true;
            return new Settings();
        }
    }

    public static class FyberCallback
    {
        internal static readonly Queue<VirtualCurrencyResponse> currency = new Queue<VirtualCurrencyResponse>();
        internal static string finishedMessage;
        internal static AdStatus finishedStatus;

        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<string> NativeError;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;
        public static event Action<VirtualCurrencyResponse> VirtualCurrencySuccess;
        public static event Action<VirtualCurrencyErrorResponse> VirtualCurrencyError;

        internal static void Later(Action call) { Engine.nextFrame.Add(call); }

        internal static void AnswerAd(AdFormat format)
        {
            Later(() =>
            {
                // A started stub always offers an ad, so AdNotAvailable and NativeError are never
                // raised, unlike the Fyber SDK, which reports when no ad is available.
                if (Fyber.started) AdAvailable?.Invoke(new Ad(format));
                else RequestFail?.Invoke(new RequestError());
            });
        }

        internal static void RunAd(Ad ad)
        {
            Later(() =>
            {
                AdStarted?.Invoke(ad);
                Later(() => AdFinished?.Invoke(new AdResult(finishedStatus, finishedMessage, ad.AdFormat)));
            });
        }

        internal static void AnswerCurrency()
        {
            Later(() =>
            {
                if (currency.Count > 0) VirtualCurrencySuccess?.Invoke(currency.Dequeue());
                else VirtualCurrencyError?.Invoke(new VirtualCurrencyErrorResponse());
            });
        }

        internal static void Reset()
        {
            AdAvailable = null;
            AdNotAvailable = null;
            RequestFail = null;
            NativeError = null;
            AdStarted = null;
            AdFinished = null;
            VirtualCurrencySuccess = null;
            VirtualCurrencyError = null;
            currency.Clear();
            Fyber.started = false;
        }

    }

    public sealed class Ad
    {
        internal Ad(AdFormat format) { AdFormat = format; }

        public AdFormat AdFormat { get; private set; }

        public void Start() { FyberCallback.RunAd(this); }
    }

    public sealed class AdResult
    {
        internal AdResult(AdStatus status, string message, AdFormat format)
        {
            Status = status;
            Message = message;
            AdFormat = format;
        }

        public AdStatus Status { get; private set; }
        public string Message { get; private set; }
        public AdFormat AdFormat { get; private set; }
    }

    public sealed class RequestError
    {
    }

    public sealed class VirtualCurrencyResponse
    {
        internal VirtualCurrencyResponse(double coins, string transactionId)
        {
            DeltaOfCoins = coins;
            LatestTransactionId = transactionId;
        }

        public double DeltaOfCoins { get; private set; }
        public string LatestTransactionId { get; private set; }
    }

    public sealed class VirtualCurrencyErrorResponse
    {
    }

    public abstract class Requester<T> where T : Requester<T>
    {
        internal abstract void Answer();

        public void Request() { Answer(); }
    }

    public sealed class RewardedVideoRequester : Requester<RewardedVideoRequester>
    {
        public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }
        internal override void Answer() { FyberCallback.AnswerAd(AdFormat.REWARDED_VIDEO); }
    }

    public sealed class InterstitialRequester : Requester<InterstitialRequester>
    {
        public static InterstitialRequester Create() { return new InterstitialRequester(); }
        internal override void Answer() { FyberCallback.AnswerAd(AdFormat.INTERSTITIAL); }
    }

    public sealed class OfferWallRequester : Requester<OfferWallRequester>
    {
        public static OfferWallRequester Create() { return new OfferWallRequester(); }
        /// <summary>
        /// The argument is ignored and nothing redirects here, whereas the Fyber SDK closes the
        /// offer wall on redirect when the argument is true.
        /// </summary>
        public OfferWallRequester CloseOnRedirect(bool shouldCloseOnRedirect) { return this; }
        internal override void Answer() { FyberCallback.AnswerAd(AdFormat.OFFER_WALL); }
    }

    public sealed class VirtualCurrencyRequester : Requester<VirtualCurrencyRequester>
    {
        public static VirtualCurrencyRequester Create() { return new VirtualCurrencyRequester(); }
        internal override void Answer() { FyberCallback.AnswerCurrency(); }
    }
}

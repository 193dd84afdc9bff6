// Stand-in for the maker's "Dalmevan" ads, purchase and analytics SDK. The cohort comes from the GAME_COHORT
// environment variable (empty: the default branches) and SetPlayerCohort. Ads print and call back at once (a
// rewarded video counts as watched); banner and cross promo print. Purchases: initialisation succeeds a frame after
// the delegate registers, every purchase is answered unpaid, restore restores nothing, premium stays off until
// EnablePremium.
using System;
using System.Collections.Generic;
using System.Linq;
using Dalmevan.Sauce.Internal;
using UnityEngine;
using UnityEngine.Purchasing;

public static class DalmevanSauce
{
    const float c_BannerHeight = 150f;

    static string s_Cohort;
    static bool s_Premium;
    static IPurchaseDelegate s_PurchaseDelegate;

    /// <summary>Never raised here: no subscription is ever bought.</summary>
#pragma warning disable CS0414
    public static event Action SubscriptionsRefreshed;
#pragma warning restore CS0414

    public static string GetPlayerCohort() => s_Cohort ?? (s_Cohort = Environment.GetEnvironmentVariable("GAME_COHORT") ?? string.Empty);

    public static void SetPlayerCohort(string cohort)
    {
        s_Cohort = cohort;
        Print("Cohort", "Player cohort set to " + cohort);
    }

    public static void ShowBanner(Action<float> onShown)
    {
        Print("Ads", "Banner shown");
        onShown?.Invoke(c_BannerHeight);
    }

    public static void HideBanner() => Print("Ads", "Banner hidden");
    public static void ShowCrossPromo(Action onShown = null, Action onClosed = null) => Print("Ads", "Cross promo shown");
    public static void HideCrossPromo() => Print("Ads", "Cross promo hidden");

    public static void ShowInterstitial(Action onClosed)
    {
        Print("Ads", "Interstitial shown");
        onClosed?.Invoke();
    }

    public static bool IsRewardedVideoAvailable() => true;

    public static void ShowRewardedVideo(Action<bool> onComplete)
    {
        Print("Ads", "Rewarded video shown (watched)");
        onComplete?.Invoke(true);
    }

    public static void SetInterstitialAdsDisplayConditions(int delayInSeconds, int delayAfterRewardedVideo, int maxGamesWithoutInterstitial)
    {
        Print("Ads", $"Interstitial conditions: {delayInSeconds} s between, {delayAfterRewardedVideo} s after a rewarded video, at most {maxGamesWithoutInterstitial} games without");
    }

    public static void OnGameStarted() => Print("Sauce", "Game started");
    public static void OnGameFinished(bool levelComplete, float score) => Print("Sauce", $"Game finished: {(levelComplete ? "won" : "lost")}, score {score}");
    public static void ShowGDPRSettings(Action onClosed) => Print("Sauce", "GDPR settings shown");

    public static void RegisterPurchaseDelegate(IPurchaseDelegate purchaseDelegate)
    {
        s_PurchaseDelegate = purchaseDelegate;
        Host.NextFrame(() => purchaseDelegate.OnInitializeSuccess());
    }

    /// <summary>The billing stand-in never takes payment: the purchase fails as declined.</summary>
    public static void Purchase(string productId)
    {
        Print("Purchase", "Purchase of " + productId + ": payment declined");
        s_PurchaseDelegate?.OnPurchaseFailure(productId, PurchaseFailureReason.PaymentDeclined);
    }

    public static void RestorePurchases() => Print("Purchase", "Restore purchases: nothing to restore");
    public static bool IsPremium() => s_Premium;
    public static void EnablePremium() => s_Premium = true;

    internal static void Reset()
    {
        s_Cohort = null;
        s_Premium = false;
        s_PurchaseDelegate = null;
        SubscriptionsRefreshed = null;
    }

    internal static void Print(string tag, string message) => Console.WriteLine($"[{tag}] {message}");
}

public static class DalmevanVideo
{
    public static void SendEventToDataCollector(string eventName) => DalmevanSauce.Print("Video", "Event " + eventName);
    public static void MoveFrame(float x, float y, bool trueScale) => DalmevanSauce.Print("Video", $"Frame moved to {x}, {y}");
    public static void HideVideo() => DalmevanSauce.Print("Video", "Video hidden");
}

namespace Dalmevan.Sauce.Internal
{
    /// <summary>What the SDK calls back about purchases.</summary>
    public interface IPurchaseDelegate
    {
        void OnInitializeSuccess();
        void OnInitializeFailure(InitializationFailureReason reason);
        void OnPurchaseComplete(string productId);
        void OnPurchaseFailure(string productId, PurchaseFailureReason reason);
    }

    public static class DalmevanLog
    {
        public static void Log(string tag, string message) => DalmevanSauce.Print(tag, message);
        public static void LogW(string tag, string message) => DalmevanSauce.Print(tag, "Warning: " + message);
    }
}

namespace Dalmevan.Sauce.Internal.GDPR
{
    public static class DalmevanGDPR
    {
        /// <summary>The advertising ID: the zero ID of a device that shares none.</summary>
        public static string GetIDFA() => "00000000-0000-0000-0000-000000000000";
    }
}

namespace Dalmevan.Sauce.Internal.Analytics.Trackers
{
    public class TrackersParams
    {
        public string event_name;
        public Dictionary<string, string> parameters;
    }

    public static class DalmevanTrackersAPI
    {
        public static void Track(TrackersParams trackersParams, Action onSuccess, Action<string> onError, bool crossPromo)
        {
            string parameters = string.Join(", ", (trackersParams.parameters ?? new Dictionary<string, string>()).Select(p => p.Key + "=" + p.Value));
            DalmevanSauce.Print("Trackers", trackersParams.event_name + " {" + parameters + "}");
        }
    }
}

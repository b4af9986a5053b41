/*
 * Creates and loads an interstitial ad on Start. Each time an ad closes, the player's income bonus
 * becomes 2 with more time and the next ad is loaded, while Player.Update counts that time down.
 */
using System;
using Crusher.Core;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Crusher
{
    /// <summary>
    /// Keeps an interstitial ad loaded. Each watched ad doubles income for 15 more minutes, 2 hours
    /// at most.
    /// </summary>
    public class GoogleAds : MonoBehaviour
    {
        private const string AdUnitId = "ca-app-pub-3940256099942544/1033173712";
        private const float BonusSeconds = 15 * 60;
        private const float MaxBonusSeconds = 2 * 60 * 60;

        public static GoogleAds Instance;

        public InterstitialAd interstitial;

        private void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            interstitial = new InterstitialAd(AdUnitId);
            interstitial.OnAdClosed += HandleAdClosed;
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        private void HandleAdClosed(object sender, EventArgs args)
        {
            Player.Instance.AdBonus = 2;
            // Time adds up to a cap: 6900 seconds left plus 900 gives 7800, which is cut to 7200.
            Player.Instance.AdRemainingTime = Math.Min(Player.Instance.AdRemainingTime + BonusSeconds, MaxBonusSeconds);
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }
    }
}

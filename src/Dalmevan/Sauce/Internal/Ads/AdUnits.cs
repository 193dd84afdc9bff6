/*
 * Holds the three ad unit identifiers as serializable, inspector-editable strings, each blank by
 * default, and IsEmpty reports whether none of them is set.
 */
using System;
using UnityEngine;

namespace Dalmevan.Sauce.Internal.Ads
{
  [Serializable]
  public class AdUnits
  {
    [Tooltip("Leave blank if you don't want banner ads in your game")]
    public string BannerAdUnit = "";

    [Tooltip("Leave blank if you don't want interstitial ads in your game")]
    public string InterstitialAdUnit = "";

    [Tooltip("Leave blank if you don't want rewarded video ads in your game")]
    public string RewardedVideoAdUnit = "";

    public AdUnits()
    {
      BannerAdUnit = "";
      InterstitialAdUnit = "";
      RewardedVideoAdUnit = "";
    }

    /// <summary>
    /// Stores the arguments as given; a null here counts as blank in IsEmpty.
    /// </summary>
    public AdUnits(string bannerAdUnit, string interstitialAdUnit, string rewardedVideoAdUnit)
    {
      BannerAdUnit = bannerAdUnit;
      InterstitialAdUnit = interstitialAdUnit;
      RewardedVideoAdUnit = rewardedVideoAdUnit;
    }

    /// <summary>
    /// True only when all three are null or empty, so a banner id alone makes it false.
    /// </summary>
    public bool IsEmpty()
    {
      return string.IsNullOrEmpty(BannerAdUnit) && string.IsNullOrEmpty(InterstitialAdUnit) && string.IsNullOrEmpty(RewardedVideoAdUnit);
    }
  }
}

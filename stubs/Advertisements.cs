/*
 * Stand-in for the ad service that the game calls through Advertisements.Instance: not the
 * service. It answers as a device with no ad loaded: no interstitial and no rewarded video is
 * ready. A test, or the example started with `android`, may set adLoaded to make one ready;
 * showing it then calls the game back at once, with true for a rewarded video watched to the end.
 */
using UnityEngine.Events;

public class Advertisements
{
    public static readonly Advertisements Instance = new Advertisements();

    public bool adLoaded;

    public bool IsInterstitialAvailable() => adLoaded;

    public void ShowInterstitial(UnityAction closed) => closed();

    public bool IsRewardVideoAvailable() => adLoaded;

    public void ShowRewardedVideo(UnityAction<bool> watched) => watched(true);
}

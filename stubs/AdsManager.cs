// Stand-in for the ad services (banner, interstitial, Unity Ads, Heyzap, StartApp), which cannot be
// had here: each call only writes through Debug.Log which ad was asked for. Nothing is shown.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void HideBannner() => Debug.Log("Ad: HideBannner");

    public void ShowUnityaddAndHeyzapp() => Debug.Log("Ad: ShowUnityaddAndHeyzapp");

    public void ShowStartApp() => Debug.Log("Ad: ShowStartApp");

    public void ShowHeyzapp() => Debug.Log("Ad: ShowHeyzapp");

    public void ShowInterstitial() => Debug.Log("Ad: ShowInterstitial");
}

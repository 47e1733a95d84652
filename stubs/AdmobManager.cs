// Stand-in for the ad service, which is not rebuilt: it shows no ad and only logs, with Debug.Log,
// what the game asks it to show or hide. adShowTime counts the interstitials loaded.
using UnityEngine;

public class AdmobManager
{
    private static AdmobManager instance;
    public int adShowTime;

    public static AdmobManager Instance()
    {
        if (instance == null) instance = new AdmobManager();
        return instance;
    }

    public void ShowBanner() => Debug.Log("ad: banner shown");
    public void HideBanner() => Debug.Log("ad: banner hidden");
    public void ShowInterstitial() => Debug.Log("ad: interstitial shown");

    public void LoadInterstitial()
    {
        adShowTime++;
        Debug.Log("ad: interstitial " + adShowTime + " loaded");
    }
}

// Stand-in for the AdMob plugin's demo script (an ad service that can't be had here): it requests
// nothing and writes a line where it would show an interstitial.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void RequestBanner()
    {
    }

    public void RequestInterstitial()
    {
    }

    public void ShowInterstitial()
    {
        Console.WriteLine("Showing interstitial ad");
    }
}

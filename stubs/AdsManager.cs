// Stand-in for the ad service: counts the interstitial requests and prints a line for each
// interstitial it would show, every third request. No ad network is reached.
using System;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();
    int mRequests;

    public void showInterstitialAdsInCounter()
    {
        mRequests++;
        if (mRequests % 3 == 0)
            Console.WriteLine("Interstitial ad " + mRequests / 3);
    }
}

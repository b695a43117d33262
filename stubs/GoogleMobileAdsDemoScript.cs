// Stand-in for the ad service's GoogleMobileAdsDemoScript: no ad is shown, the interstitial is
// written to the console.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial()
    {
        Debug.Log("Interstitial ad shown");
    }
}

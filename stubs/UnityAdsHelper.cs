// Stand-in for the ad service behind UnityAdsHelper: a plain stand-in that shows no ad.
using UnityEngine;

public class UnityAdsHelper : MonoBehaviour
{
    public void CheckAds()
    {
        Debug.Log("UnityAdsHelper: ad service stand-in, no ad shown");
    }
}

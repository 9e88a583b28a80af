// Stand-in for the mobile-ads script (GoogleMobileAdsDemoScript), an ad service that can't be had here:
// it shows nothing and logs what it was asked to show.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial ()
	{
		Debug.Log ("Interstitial shown");
	}
}

/*
 * Hides the game and nitro buttons on one call; on another, shows an interstitial through the
 * first active ad script, then activates the completion panel.
 */
using UnityEngine;

public class GameplayScript : MonoBehaviour {
	public GameObject nitrobutton;
	public GameObject gameButtons;
	public GameObject gameComplete;

	public void HideGameButtons () {
		gameButtons.SetActive (false);
		nitrobutton.SetActive (false);
	}

	public void ShowAdGameComplete () {
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		gameComplete.SetActive (true);
	}
}

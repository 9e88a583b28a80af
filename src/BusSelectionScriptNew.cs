/*
 * Runs a six-bus garage screen: one bus model and its info panel show at a time, currentBus (1 to
 * 6) tracks which, and BusStatus keeps the lock, Buy button and price text in step with it.
 * Ownership is kept in PlayerPrefs, where a "Bus<N>Status" of 1 marks bus N owned and bus 1 counts
 * as owned without a key. "UserCash" holds the coin balance, which buying spends and a finished
 * rewarded video raises. Buying runs from BuyButtonClicked to BuyDialog or NotEnoughCashDialog,
 * then to the Yes, No or Ok handler, while the "unlockall" in-app purchase marks buses 2 to 6
 * owned at once. Selecting an owned bus stores "SelectedBus", shows the loading image, then
 * schedules an interstitial and the scene picked by "SelectedMode".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

public class BusSelectionScriptNew : MonoBehaviour
{
	public Text cashText;
	public GameObject BuyButton;
	public GameObject Locked;
	/// <summary>
	/// The price for bus N is at busPrices[N - 2], because bus 1 has no price: bus 2 reads index 0
	/// and bus 6 reads index 4, so five entries are needed.
	/// </summary>
	public int[] busPrices;
	public Text BusPriceText;
	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject VideoButton;
	public GameObject Bus1;
	public GameObject Bus2;
	public GameObject Bus3;
	public GameObject Bus4;
	public GameObject Bus5;
	public GameObject Bus6;

	public GameObject busInfo1;
	public GameObject busInfo2;
	public GameObject busInfo3;
	public GameObject busInfo4;
	public GameObject busInfo5;
	public GameObject busInfo6;
	public GameObject puchaseFailed;
	public static BusSelectionScriptNew instance;
	/// <summary>
	/// Read from "CurrentLevel" only when a bus is selected; loadGamaplay uses it to build a scene
	/// name such as "Level3".
	/// </summary>
	int currentlevel;

	// Use this for initialization
	int currentBus;
	public GameObject unlockAll;
	void Start ()
	{
		instance = this;
		currentBus = 1;

		// A stored "Purchase" of 1 means the unlock-all purchase already went through, so its
		// button stays hidden.
		if (PlayerPrefs.GetInt("Purchase") == 1) {
			unlockAll.SetActive(false);
		}
		// Resets timeScale to 1, so the Invoke delays in SelectButtonClicked run in normal time
		// whatever the previous scene left.
		Time.timeScale = 1;
			HideAllBuses ();
			HideAllInfo ();
			busInfo1.SetActive (true);
			Bus1.SetActive (true);
		cashText.text = " " + PlayerPrefs.GetInt("UserCash");
	}

	public void OnPurchaseComplete(){
		UnLockEveryThing();
	}
	public void OnPurchaseFailed(){
		puchaseFailed.SetActive (true);
	}
	public void unlockAllButtonClicked(){
		// On success AppStore calls OnPurchaseComplete, which unlocks everything; on failure it
		// calls OnPurchaseFailed, which shows the puchaseFailed panel.
		AppStore.Buy ("unlockall", OnPurchaseComplete, OnPurchaseFailed);
	}
	/// <summary>
	/// After writing status 1 for buses 2 to 6 and "Purchase", BusStatus(currentBus) clears the
	/// lock widgets of the bus on screen, so it can be selected at once.
	/// </summary>
	public void UnLockEveryThing(){
		PlayerPrefs.SetInt ("Bus2Status", 1);
		PlayerPrefs.SetInt ("Bus3Status", 1);
		PlayerPrefs.SetInt ("Bus4Status", 1);
		PlayerPrefs.SetInt ("Bus5Status", 1);
		PlayerPrefs.SetInt ("Bus6Status", 1);
		PlayerPrefs.SetInt ("Purchase", 1);
		unlockAll.SetActive(false);
		BusStatus (currentBus);
		if (unlockAll) {
			unlockAll.SetActive (false);
		} else if (unlockAll != null) {
			GameObject.Find ("unlockall").SetActive (false);
		}
	}

	void HideAllInfo ()
	{
		busInfo1.SetActive (false);
		busInfo2.SetActive (false);
		busInfo3.SetActive (false);
		busInfo4.SetActive (false);
		busInfo5.SetActive (false);
		busInfo6.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{
		// Runs every frame, so the arrow visibility always follows currentBus: no left arrow on
		// bus 1 and no right arrow on bus 6, and none while a buy dialog is open.
		bool dialogOpen = BuyDialog.activeSelf || NotEnoughCashDialog.activeSelf;
		if (currentBus == 1 || dialogOpen) {
			leftButton.SetActive (false);

		} else {
			leftButton.SetActive (true);
		}


		if (currentBus == 6 || dialogOpen) {
			rightButton.SetActive (false);

		} else {
			rightButton.SetActive (true);
		}

		// Checked each frame, so the video button appears only while Advertisement reports an ad
		// ready.
		if (Advertisement.IsReady()) {
			VideoButton.SetActive(true);
		} else {
			VideoButton.SetActive(false);
		}
	}

	public void BackButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		// The interstitial is requested before the scene change to ModeSelection starts.
		ShowAd ();
		Application.LoadLevel ("ModeSelection");
	}

	public void LeftButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		// Each branch shows the bus one below currentBus before the index changes: from 4, Bus3
		// and busInfo3 become active, then currentBus drops to 3.
		if (currentBus == 1) {
		} else if (currentBus == 2) {
			HideAllBuses ();
			Bus1.SetActive (true);
			HideAllInfo ();
			busInfo1.SetActive (true);
		} else if (currentBus == 3) {
			HideAllBuses ();
			Bus2.SetActive (true);
			HideAllInfo ();
			busInfo2.SetActive (true);
		} else if (currentBus == 4) {
			HideAllBuses ();
			Bus3.SetActive (true);
			HideAllInfo ();
			busInfo3.SetActive (true);
		} else if (currentBus == 5) {
			HideAllBuses ();
			Bus4.SetActive (true);
			HideAllInfo ();
			busInfo4.SetActive (true);
		} else if (currentBus == 6) {
			HideAllBuses ();
			Bus5.SetActive (true);
			HideAllInfo ();
			busInfo5.SetActive (true);
		}

		if (currentBus == 1) {
			currentBus = 6;
		} else {
			currentBus--;
		}

		BusStatus (currentBus);
	}

	void HideAllBuses ()
	{
		Bus1.SetActive (false);
		Bus2.SetActive (false);
		Bus3.SetActive (false);
		Bus4.SetActive (false);
		Bus5.SetActive (false);
		Bus6.SetActive (false);

	}

	public void RightButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		// Mirrors LeftButtonClicked one step up: from 2, Bus3 and busInfo3 show, then currentBus
		// becomes 3.
		if (currentBus == 1) {
			HideAllBuses ();
			Bus2.SetActive (true);
			HideAllInfo ();
			busInfo2.SetActive (true);
		} else if (currentBus == 2) {
			HideAllBuses ();
			Bus3.SetActive (true);
			HideAllInfo ();
			busInfo3.SetActive (true);
		} else if (currentBus == 3) {
			HideAllBuses ();
			Bus4.SetActive (true);
			HideAllInfo ();
			busInfo4.SetActive (true);
		} else if (currentBus == 4) {
			HideAllBuses ();
			Bus5.SetActive (true);
			HideAllInfo ();
			busInfo5.SetActive (true);
		} else if (currentBus == 5) {
			HideAllBuses ();
			Bus6.SetActive (true);
			HideAllInfo ();
			busInfo6.SetActive (true);
		}


		if (currentBus == 6) {
			currentBus = 1;
		} else {
			currentBus++;
		}
	
		BusStatus (currentBus);
	}

	void Cheat ()
	{
		// Sets all six status keys to 1, including bus 1, whose key the rest of the code never
		// reads.
		for (int i = 1; i <= 6; i++) {
			PlayerPrefs.SetInt ("Bus" + i + "Status", 1);
		}
	}

	/// <summary>
	/// A missing key reads as 0, so a bus never bought shows the lock, the Buy button and its
	/// price. With busPrices {1000, 2000, …}, bus 3 shows "2000coins". Status 1, or bus 1, clears
	/// them, and any other value leaves the widgets unchanged.
	/// </summary>
	void BusStatus (int busNumber)
	{

	
		if (busNumber != 1) {
			int status = PlayerPrefs.GetInt ("Bus" + busNumber + "Status");
			
			if (status == 0) 
			{
				Locked.SetActive (true);
				BuyButton.SetActive (true);
				BusPriceText.text = busPrices [busNumber - 2] + "coins";
			} else if (status == 1) {
				HideLockAndResetPriceAfterInApp();
			}
		} else if (busNumber == 1) {
			HideLockAndResetPriceAfterInApp();
		}
	}

	void HideLockAndResetPriceAfterInApp ()
	{
		if (Locked) {
			Locked.SetActive (false);
		} else if (Locked != null) {
			GameObject.Find ("locked").SetActive (false);
		}
		if (BuyButton) {
			BuyButton.SetActive (false);
		} else if (BuyButton != null) {
			GameObject.Find ("Buy").SetActive (false);
		}
		if (BusPriceText) {
			BusPriceText.text = string.Empty;
		} else if (BusPriceText != null) {
			GameObject.Find ("BusPrice").GetComponent<Text>().text = string.Empty;
		}
	}

	public void BuyButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		int userCash = PlayerPrefs.GetInt ("UserCash");
		// Compares the stored cash, not the displayed text, with the price. Either dialog opens,
		// and HideLockedButtons clears the lock and arrows while it shows.
		if (userCash >= busPrices [currentBus - 2]) {
			BuyDialog.SetActive (true);
			HideLockedButtons ();
		} else {
			NotEnoughCashDialog.SetActive (true);
			HideLockedButtons ();

		}
	}

	void HideLockedButtons ()
	{
		BuyButton.SetActive (false);
		Locked.SetActive (false);

		leftButton.SetActive (false);
		rightButton.SetActive (false);
	}

	void ShowLockedButtons ()
	{
		BuyButton.SetActive (true);
		Locked.SetActive (true);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
	}

	public void OkButtonNotEnoughCash ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		NotEnoughCashDialog.SetActive (false);
		// Closing the dialog restores the lock, Buy and arrows; Update then hides an arrow again
		// at either end of the range.
		ShowLockedButtons ();
	}

	public void NoButtonClickedBuyDialog ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		BuyDialog.SetActive (false);
		ShowLockedButtons ();
	}

	public void YesButtonClickedBuyDialog ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		BuyDialog.SetActive (false);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
		
			// Marks the bus owned and subtracts its price: 5000 cash and a price of 2000 leave
			// 3000, stored and shown. Lock and Buy stay hidden, since HideLockedButtons cleared
			// them when the dialog opened.
			PlayerPrefs.SetInt ("Bus" + currentBus + "Status", 1);
			
			int usercash = PlayerPrefs.GetInt ("UserCash");
			usercash = usercash - busPrices [currentBus - 2];
			PlayerPrefs.SetInt ("UserCash", usercash);
			cashText.text = usercash + "";
	}

	public void nextButtonClicked ()
	{
	}

	public void SelectButtonClicked ()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		int status = PlayerPrefs.GetInt ("Bus" + currentBus + "Status");
		// Bus 1 passes without a status key; any other bus not yet owned is sent to the buy flow
		// instead.
		if (status == 1 || currentBus == 1) {
			PlayerPrefs.SetInt ("SelectedBus", currentBus);
			currentlevel = PlayerPrefs.GetInt ("CurrentLevel");
			GameObject.Find ("Loading").GetComponent<Image>().enabled = true;
			// The interstitial is asked for at 0.5 s and the scene loads at 2 s, both in scaled
			// time.
			Invoke ("ShowAd", 0.5f);
			Invoke ("loadGamaplay", 2);
		} else {
			BuyButtonClicked ();
		}
	}

	void ShowAd ()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
	}

	public void loadGamaplay ()
	{
		int mode = PlayerPrefs.GetInt ("SelectedMode");
		// Mode 1 loads the city stunt scene, mode 2 loads the level from currentlevel; any other
		// value loads nothing and leaves the loading image up.
		if (mode == 1) {
			Application.LoadLevel ("CityStuntMode");
		} else if (mode == 2) {
			Application.LoadLevel ("Level" + currentlevel);
		}

	}

	public void VideoButtonClicked(){
		// The video plays only when the "rewardedVideo" placement is ready; its result goes to
		// HandleShowResult.
		if (Advertisement.IsReady("rewardedVideo")) {
			ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	}
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a finished video pays out, adding 500 coins to the stored balance and to the
		// display; skipped or failed videos only log.
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");

			int usercash=PlayerPrefs.GetInt("UserCash");
			usercash=usercash+500;
			PlayerPrefs.SetInt("UserCash",usercash);
			cashText.text=usercash+"";
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
}

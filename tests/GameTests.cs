// Each test builds the example's scene and drives it through the example's loop, as a user would.
using System;
using System.IO;
using EVP;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so the constructor resets the stub flags and redirects
/// the console per test; the scene itself is reset by Build.
/// </summary>
public class GameTests
{
	static readonly string[] unlocked = { "Bus2Status", "Bus3Status", "Bus4Status", "Bus5Status", "Bus6Status", "Purchase" };
	string screen;
	readonly StringWriter log = new StringWriter ();

	public GameTests ()
	{
		// Console output, including the stub's Interstitial shown and LoadLevel lines, goes into
		// log for Interstitials to count.
		Console.SetOut (log);
		Advertisement.result = ShowResult.Finished;
		AppStore.paid = false;
	}

	void Start (params string[] prefs) => screen = Program.Build (prefs);

	void Do (params string[] commands)
	{
		foreach (var command in commands) {
			screen = Program.Command (command);
		}
	}

	/// <summary>
	/// Splitting on the word gives one more piece than it has occurrences: two logged interstitials
	/// give three pieces, hence 2.
	/// </summary>
	int Interstitials => log.ToString ().Split ("Interstitial").Length - 1;

	/// <summary>
	/// Padding with spaces matches whole tokens only, so On("nitro") is not met by nitrobar=1 or
	/// nitrobutton.
	/// </summary>
	bool On (string shown) => (" " + screen + " ").Contains (" " + shown + " ");

	[Fact]
	public void GarageOpensOnBusOne ()
	{
		Start ("UserCash=2500", "Purchase=1");
		Assert.True (On ("Bus1") && On ("busInfo1") && On ("cashText=\" 2500\""));
		for (int bus = 2; bus <= 6; bus++) {
			Assert.False (On ("Bus" + bus));
		}
		Assert.False (On ("unlockAll"));
	}

	[Fact]
	public void BrowsingShowsOnlyTheBusOnScreen ()
	{
		Start ("UserCash=2500");
		int bus = 1;
		// The direction of each click comes from comparing the next bus with the current one: from
		// bus 6, next 5 sends LeftButtonClicked.
		foreach (int next in new[] { 2, 3, 4, 5, 6, 5, 4, 3, 2, 1 }) {
			Do ("Garage " + (next > bus ? "Right" : "Left") + "ButtonClicked");
			bus = next;
			for (int other = 1; other <= 6; other++) {
				Assert.Equal (other == bus, On ("Bus" + other));
				Assert.Equal (other == bus, On ("busInfo" + other));
			}
			Assert.Equal (bus != 1, On ("leftButton"));
			Assert.Equal (bus != 6, On ("rightButton"));
			Assert.Equal (bus != 1, On ("Locked") && On ("BuyButton"));
		}
		// Two right clicks from bus 1 reach bus 3, whose price the test expects to be 2000, the
		// second entry of the busPrices that Build sets.
		Do ("Garage RightButtonClicked", "Garage RightButtonClicked");
		Assert.Contains ("BusPriceText=\"2000coins\"", screen);

		// A second Start rebuilds the scene and replaces all prefs, so only Bus3Status is set
		// here.
		Start ("Bus3Status=1");
		Do ("Garage RightButtonClicked", "Garage RightButtonClicked");
		Assert.True (On ("Bus3") && On ("BusPriceText=\"\"") && !On ("Locked") && !On ("BuyButton"));
	}

	[Fact]
	public void UnlockAllNeedsPayment ()
	{
		Start ();
		Do ("Garage unlockAllButtonClicked");
		Assert.True (On ("puchaseFailed") && On ("unlockAll"));
		foreach (var key in unlocked) {
			Assert.Equal (0, PlayerPrefs.GetInt (key));
		}

		// Build leaves AppStore.paid alone, so it is set before Start and holds for this scene.
		AppStore.paid = true;
		Start ();
		Do ("Garage RightButtonClicked", "Garage unlockAllButtonClicked");
		foreach (var key in unlocked) {
			Assert.Equal (1, PlayerPrefs.GetInt (key));
		}
		Assert.True (!On ("unlockAll") && !On ("Locked") && !On ("BuyButton") && On ("BusPriceText=\"\""));
	}

	[Fact]
	public void BuyingABus ()
	{
		Start ("UserCash=2500");
		Do ("Garage RightButtonClicked", "Garage BuyButtonClicked");
		Assert.True (On ("BuyDialog") && !On ("Locked") && !On ("BuyButton") && !On ("leftButton") && !On ("rightButton"));
		Do ("Garage NoButtonClickedBuyDialog");
		Assert.True (!On ("BuyDialog") && On ("Locked") && On ("BuyButton") && On ("leftButton") && On ("rightButton"));
		Do ("Garage BuyButtonClicked", "Garage YesButtonClickedBuyDialog");
		Assert.Equal (1, PlayerPrefs.GetInt ("Bus2Status"));
		Assert.Equal (1500, PlayerPrefs.GetInt ("UserCash"));
		Assert.True (!On ("BuyDialog") && On ("cashText=\"1500\""));

		Start ("UserCash=999");
		Do ("Garage RightButtonClicked", "Garage BuyButtonClicked");
		Assert.True (On ("NotEnoughCashDialog") && !On ("BuyDialog") && !On ("leftButton") && !On ("rightButton"));
		Do ("Garage OkButtonNotEnoughCash");
		Assert.False (On ("NotEnoughCashDialog"));
	}

	[Fact]
	public void ChoosingABusLoadsTheLevel ()
	{
		Start ("SelectedMode=2", "CurrentLevel=3");
		// The clock is now about 0.46 s: 0.02 from Build's frame, 0.02 from the click, and 21
		// frames from wait 0.4.
		Do ("Garage SelectButtonClicked", "wait 0.4");
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedBus"));
		Assert.True (On ("Loading=1") && Interstitials == 0);
		Do ("wait 0.1");
		// Six more frames bring the clock to about 0.58 s: the interstitial has been shown but no
		// level loaded yet.
		Assert.True (Interstitials == 1 && !screen.Contains ("level="));
		Do ("wait 1.5");
		Assert.True (On ("level=Level3"));

		Start ("SelectedMode=1", "Bus2Status=1");
		Do ("Garage RightButtonClicked", "Garage SelectButtonClicked", "wait 2");
		Assert.Equal (2, PlayerPrefs.GetInt ("SelectedBus"));
		Assert.True (On ("level=CityStuntMode"));

		// Bus 2 is locked in this build, so selecting it opens the buy dialog instead of loading a
		// level.
		Start ("SelectedMode=2", "UserCash=2500");
		Do ("Garage RightButtonClicked", "Garage SelectButtonClicked", "wait 2");
		Assert.True (On ("BuyDialog") && !screen.Contains ("level="));
	}

	[Fact]
	public void BackLoadsModeSelection ()
	{
		Start ();
		Do ("Garage BackButtonClicked");
		Assert.True (On ("level=ModeSelection"));
	}

	[Fact]
	public void FinishedVideoPaysFiveHundredCoins ()
	{
		Start ("UserCash=100");
		Assert.True (On ("VideoButton"));
		Do ("Garage VideoButtonClicked");
		Assert.Equal (600, PlayerPrefs.GetInt ("UserCash"));
		Assert.True (On ("cashText=\"600\""));

		// Advertisement.result is static, so it stays Skipped for the next click until another
		// test's constructor resets it.
		Advertisement.result = ShowResult.Skipped;
		Do ("Garage VideoButtonClicked");
		Assert.Equal (600, PlayerPrefs.GetInt ("UserCash"));

		// null makes IsReady false.
		Advertisement.result = null;
		Do ("Garage VideoButtonClicked");
		Assert.False (On ("VideoButton"));
	}

	[Fact]
	public void NitroBoost ()
	{
		Start ("SelectedMode=2");
		Do ("Bus NitroButtonClickedDown1", "wait 1");
		Assert.True (On ("Car1AfterBurner1") && On ("Car1AfterBurner2") && On ("Main Camera=80"));
		Assert.InRange (GameObject.Find ("nitrobar").GetComponent<Image> ().fillAmount, 0.78f, 0.8f);
		Assert.InRange (GameObject.Find ("Bus").GetComponent<Rigidbody> ().velocity.magnitude, 10f, 11f);
		Do ("Bus NitroButtonClickedUp1", "wait 1");
		Assert.True (!On ("Car1AfterBurner1") && !On ("Car1AfterBurner2") && On ("Main Camera=60"));

		// OTHER names the pickup, so OnTriggerEnter receives the nitro object's Collider.
		Do ("Bus OnTriggerEnter nitro");
		Assert.True (On ("nitrobutton") && On ("nitrobar=1") && !On ("FireMobile"));
		Assert.False (GameObject.Find ("nitro").GetComponent<MeshRenderer> ().enabled);
		Do ("Bus OnTriggerExit nitro");
		// With whole-token matching this checks only the pickup itself.
		Assert.False (On ("nitro"));
		Do ("Bus NitroButtonClickedDown1", "wait 5");
		Assert.True (On ("nitrobar=0") && !On ("nitrobutton") && !On ("Car1AfterBurner1"));

		// In mode 1 the same emptied bar leaves the nitro button on screen, unlike mode 2 above.
		Start ("SelectedMode=1");
		Do ("Bus OnTriggerEnter nitro", "Bus OnTriggerExit nitro", "Bus NitroButtonClickedDown1", "wait 5");
		Assert.True (On ("nitrobar=0") && On ("nitrobutton"));
	}

	[Fact]
	public void CheckpointRecordsTheRespawnPoint ()
	{
		Start ();
		// These are static and survive Build, so they are zeroed before the checks.
		CheckPointScript.x = CheckPointScript.y = CheckPointScript.z = 0;
		// stuntfailshow keeps the Untagged tag, so touching it must not record a respawn point.
		Do ("Bus OnTriggerEnter stuntfailshow");
		Assert.True (On ("checkpointpath") && CheckPointScript.x == 0);
		Do ("Bus OnTriggerEnter checkpoint");
		Assert.False (On ("checkpointpath"));
		Assert.Equal ((5f, 1f, 120f), (CheckPointScript.x, CheckPointScript.y, CheckPointScript.z));
	}

	[Fact]
	public void StuntFinishEndsTheLevelOnce ()
	{
		Start ();
		Do ("Bus OnTriggerEnter nitro", "Bus OnTriggerEnter stuntfinalposition");
		Assert.True (On ("completeText") && !On ("gameButtons") && !On ("nitrobutton") && !On ("gameComplete"));
		Assert.Equal (-1, GameObject.Find ("Bus").GetComponent<VehicleStandardInput> ().steerInput);
		Assert.Null (Camera.main.GetComponent<VehicleCameraController> ().target);
		Assert.False (GameObject.Find ("stuntfailshow").GetComponent<BoxCollider> ().enabled);
		Do ("wait 1");
		Assert.True (On ("gameComplete") && Interstitials == 1);
		// A second finish and another second must not show another interstitial.
		Do ("Bus OnTriggerEnter stuntfinalposition", "wait 1");
		Assert.Equal (1, Interstitials);
	}
}

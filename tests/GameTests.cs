// Each test builds the example's scene and drives it through the example's loop, as a user would.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests
{
	static readonly string[] unlocked = { "Bus2Status", "Bus3Status", "Bus4Status", "Bus5Status", "Bus6Status", "Purchase" };
	string screen;
	readonly StringWriter log = new StringWriter ();

	public GameTests ()
	{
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
		Do ("Garage RightButtonClicked", "Garage RightButtonClicked");
		Assert.Contains ("BusPriceText=\"2000coins\"", screen);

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

		AppStore.paid = true;
		Start ();
		Do ("Garage RightButtonClicked", "Garage unlockAllButtonClicked");
		foreach (var key in unlocked) {
			Assert.Equal (1, PlayerPrefs.GetInt (key));
		}
		Assert.True (!On ("unlockAll") && !On ("Locked") && !On ("BuyButton") && On ("BusPriceText=\"\""));
	}
}

// Each test builds the example's scene and drives it through the example's loop, as a user would.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests
{
	string screen;
	readonly StringWriter log = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (log);
		Advertisement.result = ShowResult.Finished;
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
}

// Stand-in for the app store, a billing service that can't be had here: it answers unpaid.
using System;

public static class AppStore
{
	// Only a test's own call sets it.
	public static bool paid;

	public static void Buy (string product, Action onComplete, Action onFailed)
	{
		if (paid) {
			onComplete ();
		} else {
			onFailed ();
		}
	}
}

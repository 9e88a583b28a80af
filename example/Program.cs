// The engine's part, as Unity does it in the game: one scene holding the garage and the stunt level,
// wired as the inspector would, and a frame loop driven by commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Objects that have had Awake, OnEnable and Start since the last Build; an object inactive at
	/// first is started on the first frame it is found active.
	/// </summary>
	static readonly HashSet<GameObject> started = new HashSet<GameObject> ();

	// Arguments are saved PlayerPrefs, KEY=VALUE.
	public static void Main (string[] args)
	{
		Build (args);
		string line;
		// Each input line gets one output line, the screen after that command; LoadLevel and
		// Debug.Log lines printed during it come out first.
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine (Command (line));
		}
	}

	static GameObject Make (string name, bool active = true)
	{
		var gameObject = new GameObject (name);
		gameObject.SetActive (active);
		return gameObject;
	}

	static T Add<T> (string name, bool active = true) where T : Component, new()
	{
		return Make (name, active).AddComponent<T> ();
	}

	static GameObject Touchable<T> (string name, string tag) where T : Collider, new()
	{
		var touchable = Add<T> (name).gameObject;
		touchable.tag = tag;
		return touchable;
	}

	// Builds the scene anew from the given PlayerPrefs and runs its first frame; returns what is on screen.
	public static string Build (params string[] prefs)
	{
		// All of the stub's static state is reset here, since tests call Build again within one
		// process; an invoke left over would otherwise fire into the old scene.
		GameObject.scene.Clear ();
		MonoBehaviour.invokes.Clear ();
		started.Clear ();
		PlayerPrefs.DeleteAll ();
		Time.time = 0;
		Application.loadedLevelName = null;
		foreach (var pref in prefs) {
			// Each entry must be KEY=VALUE with an integer value, so UserCash=2500 stores 2500; an
			// entry without '=' or with a non-integer value throws.
			var keyValue = pref.Split ('=');
			PlayerPrefs.SetInt (keyValue[0], int.Parse (keyValue[1]));
		}

		var garage = Add<BusSelectionScriptNew> ("Garage");
		// Bus 1, on screen first, is never locked.
		var hidden = new[] { "BuyDialog", "NotEnoughCashDialog", "puchaseFailed", "Locked", "BuyButton" };
		// Every public GameObject field of the garage script gets a new object named after the
		// field, inactive only if it is listed in hidden.
		foreach (var field in typeof (BusSelectionScriptNew).GetFields ().Where (f => f.FieldType == typeof (GameObject))) {
			field.SetValue (garage, Make (field.Name, !hidden.Contains (field.Name)));
		}
		garage.cashText = Add<Text> ("cashText");
		garage.BusPriceText = Add<Text> ("BusPriceText");
		garage.busPrices = new[] { 1000, 2000, 3000, 4000, 5000 };
		Add<AudioSource> ("buttonclick");
		Add<Image> ("Loading").enabled = false;
		Add<GoogleMobileAdsDemoScript> ("Ads");

		var bus = Make ("Bus");
		Add<Camera> ("Main Camera").gameObject.AddComponent<VehicleCameraController> ().target = bus.transform;
		bus.AddComponent<Rigidbody> ();
		var nitro = bus.AddComponent<VehicleNitro> ();
		nitro.mode = VehicleNitro.Mode.Acceleration;
		nitro.value = 10;
		nitro.maxVelocity = 100;
		nitro.startLook = 60;
		nitro.EndLook = 80;
		nitro.nitrobar = Add<Image> ("nitrobar");
		nitro.nitrobar.enabled = false;
		nitro.Car1AfterBurner1 = Make ("Car1AfterBurner1", false);
		nitro.Car1AfterBurner2 = Make ("Car1AfterBurner2", false);
		var checkPoint = bus.AddComponent<CheckPointScript> ();
		checkPoint.checkpointpath = Make ("checkpointpath");
		checkPoint.checkpointpos = Make ("respawn").transform;
		// CheckpointRecordsTheRespawnPoint expects these coordinates in CheckPointScript.x, y and
		// z.
		checkPoint.checkpointpos.position = new Vector3 (5, 1, 120);
		bus.AddComponent<StuntFinalPosition> ().completeText = Make ("completeText", false);
		bus.AddComponent<VehicleStandardInput> ();

		var gameplay = Add<GameplayScript> ("Gameplay");
		gameplay.nitrobutton = Make ("nitrobutton", false);
		gameplay.gameButtons = Make ("gameButtons");
		gameplay.gameComplete = Make ("gameComplete", false);

		var pickup = Touchable<Collider> ("nitro", "nitro");
		pickup.AddComponent<MeshRenderer> ();
		// Made a child of the pickup so that the pickup's Transform.Find can reach it.
		Make ("FireMobile").transform.parent = pickup.transform;
		Touchable<Collider> ("checkpoint", "checkpoint");
		Touchable<Collider> ("stuntfinalposition", "stuntfinalposition");
		Touchable<BoxCollider> ("stuntfailshow", "Untagged");

		Frame ();
		return Screen ();
	}

	// OBJECT METHOD [OTHER] sends METHOD (with OTHER's Collider) to OBJECT; wait SECONDS runs frames.
	public static string Command (string line)
	{
		var words = line.Split (' ');
		if (words[0] == "wait") {
			// Seconds divided by deltaTime, rounded: wait 0.4 runs 20 frames, plus the one every
			// command runs below; the invariant culture makes '.' the decimal point on any locale.
			for (int i = (int)Math.Round (float.Parse (words[1], CultureInfo.InvariantCulture) / Time.deltaTime); i > 0; i--) {
				Frame ();
			}
		} else if (words.Length > 1) {
			// An unknown object drops the command, and an OTHER that is not found passes a null
			// Collider; a one-word line other than wait only runs a frame.
			GameObject.Find (words[0])?.SendMessage (words[1], words.Length > 2 ? GameObject.Find (words[2])?.GetComponent<Collider> () : null);
		}
		Frame ();
		return Screen ();
	}

	static List<GameObject> Active () => GameObject.scene.Where (g => g.activeSelf).ToList ();

	static void Frame ()
	{
		// started.Add is true only for an object not yet started, so each gets its three start
		// messages once, one object at a time in scene order.
		foreach (var gameObject in Active ().Where (started.Add)) {
			gameObject.SendMessage ("Awake");
			gameObject.SendMessage ("OnEnable");
			gameObject.SendMessage ("Start");
		}
		Active ().ForEach (g => g.SendMessage ("FixedUpdate"));
		Active ().ForEach (g => g.SendMessage ("Update"));
		// Time advances after the updates and before invokes are checked, so an invoke runs at the
		// end of the first frame whose clock reaches its time.
		Time.time += Time.deltaTime;
		MonoBehaviour.RunDueInvokes ();
	}

	/// <summary>
	/// At most two decimals with trailing zeros dropped: 0.7999 shows as 0.8, and 80 as 80.
	/// </summary>
	static string Number (float value) => value.ToString ("0.##", CultureInfo.InvariantCulture);

	// The active objects' names, a Text as NAME="TEXT", an enabled Image as NAME=FILL, a Camera as NAME=FIELDOFVIEW.
	static string Screen ()
	{
		// The first match wins: Text, then an enabled Image, then Camera; a disabled Image falls
		// through to the bare name unless the object also has a Camera.
		var shown = Active ().Select (g =>
			g.GetComponent<Text> () is Text text ? g.name + "=\"" + text.text + "\"" :
			g.GetComponent<Image> () is Image image && image.enabled ? g.name + "=" + Number (image.fillAmount) :
			g.GetComponent<Camera> () is Camera camera ? g.name + "=" + Number (camera.fieldOfView) : g.name);
		if (Application.loadedLevelName != null) {
			shown = shown.Append ("level=" + Application.loadedLevelName);
		}
		return string.Join (" ", shown);
	}
}

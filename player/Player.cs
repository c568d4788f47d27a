// The start: a console player that does the engine's part. It opens the scenes that Scenes builds, runs frames of
// 0.1 s and turns the commands typed on standard input into taps, keys and waiting.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EVP;

public static class Player {

	public static void Main (string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Load keeps this path and Save after the loop writes back to it, so prefs reach disk only
		// when the loop ends.
		PlayerPrefs.Load (args.Length > 0 ? args [0] : "PlayerPrefs.txt");
		Scenes.Install ();
		Engine.Open (0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) Do (line);
		PlayerPrefs.Save ();
	}

	public static void Do (string line) {
		// Null separators split on any whitespace; blank lines and lines starting with # do
		// nothing.
		string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words [0].StartsWith ("#")) return;
		string arg = words.Length > 1 ? words [1] : null;
		try {
			switch (words [0]) {
			case "tap": Tap (arg, words.Length > 2 ? words [2] : null); break;
			case "key": Engine.Key (arg); break;
			case "wait":
				// Seconds become 0.1 s frames, with halves rounded to even: "wait 1.95" gives
				// 19.5, so 20 frames, and "wait 0.04" gives none.
				for (int i = (int)Math.Round (float.Parse (arg, CultureInfo.InvariantCulture) * 10); i > 0; i--) Engine.Frame (0.1f);
				break;
			// The flag is set first so scripts see it in this frame's Update.
			case "complete": GamePlayValues.islevelCompleted = true; Engine.Frame (0.1f); break;
			case "fail": GamePlayValues.isLevelFailed = true; Engine.Frame (0.1f); break;
			case "show": Show (); break;
			default: throw new ArgumentException ("unknown command " + words [0]);
			}
		} catch (Exception e) {
			Console.WriteLine ("error: " + e.Message);
		}
	}

	/// <summary>
	/// Calls the public method on the first script in the scene that has it, as a button's click does, then runs
	/// one frame.
	/// </summary>
	static void Tap (string method, string arg) {
		// Objects come in creation order and scripts in the order they were added, so if two
		// scripts have the method, the earlier one gets the tap.
		foreach (MonoBehaviour script in Engine.objects.SelectMany (o => o.GetComponents<MonoBehaviour> ())) {
			MethodInfo click = script.GetType ().GetMethods ().FirstOrDefault (m => m.Name == method);
			if (click == null) continue;
			// Each parameter gets the one text argument converted to its type, so "tap OnRaceClick
			// 1" gives 1f; with no argument, a value-type parameter fails to convert here.
			object[] args = click.GetParameters ().Select (p => Convert.ChangeType (arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
			try {
				click.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Engine.Report (e.InnerException);
			}
			// A scene load that the method requested opens at the end of this frame.
			Engine.Frame (0.1f);
			return;
		}
		throw new ArgumentException ("no method " + method + " in this scene");
	}

	static void Show () {
		Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name + " timeScale " + Time.timeScale);
		foreach (GameObject item in Engine.objects.Where (o => o.transform.parent == null)) Show (item.transform, "");
	}

	static void Show (Transform node, string indent) {
		GameObject item = node.gameObject;
		// An inactive object is skipped along with its whole subtree.
		if (!item.activeSelf) return;
		string line = indent + item.name;
		Text text = item.GetComponent<Text> ();
		if (text != null) line += " \"" + text.text + "\"";
		Button button = item.GetComponent<Button> ();
		if (button != null && !button.interactable) line += " (not interactable)";
		Image image = item.GetComponent<Image> ();
		if (image?.overrideSprite != null) line += " [" + image.overrideSprite.name + "]";
		Renderer renderer = item.GetComponent<Renderer> ();
		if (renderer != null && !renderer.enabled) line += " (hidden)";
		VehicleStandardInput input = item.GetComponent<VehicleStandardInput> ();
		if (input != null) line += " forward " + input.forwardInput + " reverse " + input.reverseInput + " handbrake " + input.handbrakeInput + " steer " + input.steerInput;
		Console.WriteLine (line);
		for (int i = 0; i < node.childCount; i++) Show (node.GetChild (i), indent + "  ");
	}
}

// Example host: plays the game on the Unity stand-in. It loads a scene, plays steps of frames with
// touches and prints what the screen shows after each step.
//   dotnet run --project example -- [--data DIR] SCENE STEP...
//   steps: wait:N (N frames), tap:X,Y (finger down, then lifted), hold:X,Y,N (N frames, lifted on the last)
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	public static void Main (string[] args) {
		int first = args.Length > 1 && args[0] == "--data" ? 2 : 0;
		Application.persistentDataPath = first == 2 ? args[1] : "save";
		Scenes.Register ();
		Frame.Load (args[first]);
		foreach (var step in args.Skip (first + 1)) {
			Play (step);
			Console.Write (Show ());
			if (Application.quit) return;
		}
	}

	/// <summary>Plays one step; pixels count from the bottom left of the 800 x 480 screen, a frame is 0.02 s.</summary>
	public static void Play (string step) {
		var parts = step.Split (':');
		var n = parts[1].Split (',').Select (v => float.Parse (v, CultureInfo.InvariantCulture)).ToArray ();
		switch (parts[0]) {
		case "wait":
			for (int i = 0; i < n[0]; i++) Frame.Step ();
			break;
		case "tap":
			Frame.Step (Finger (n, TouchPhase.Began));
			Frame.Step (Finger (n, TouchPhase.Ended));
			break;
		case "hold":
			for (int i = 1; i <= n[2]; i++) Frame.Step (Finger (n, i == n[2] ? TouchPhase.Ended : i == 1 ? TouchPhase.Began : TouchPhase.Stationary));
			break;
		default:
			throw new ArgumentException ("unknown step: " + step);
		}
	}

	static Touch Finger (float[] n, TouchPhase phase) => new Touch { position = new Vector2 (n[0], n[1]), phase = phase };

	/// <summary>The screen as text: scene and frame, each Text, each grey sprite, the player's bus, and quit.</summary>
	public static string Show () {
		var screen = new StringBuilder ($"scene {Application.loadedLevelName}, frame {Frame.count}\n");
		foreach (var o in Frame.Scene) {
			foreach (var text in o.GetComponents<Text> ()) screen.Append ($"{o.name}: {text.text}\n");
			if (o.GetComponent<SpriteRenderer> ()?.color == Color.gray) screen.Append ($"grey: {o.name}\n");
		}
		var bus = GameObject.Find ("Player Bus");
		if (bus != null) {
			var p = bus.transform.position;
			screen.Append (FormattableString.Invariant ($"bus: x {p.x:0.00} y {p.y:0.00} speed {bus.GetComponent<Rigidbody2D> ().velocity.x:0.00} oil {Player.oil:0.00}\n"));
		}
		if (Application.quit) screen.Append ("quit\n");
		return screen.ToString ();
	}
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in keeps one scene in static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the example's scenes in a data folder of the test's own; the money file sits beside it, as the scripts name it.</summary>
public abstract class Game {
	readonly string file;

	protected Game () {
		Application.persistentDataPath = Path.Combine (Directory.CreateTempSubdirectory ().FullName, "save");
		file = Application.persistentDataPath + "\\money.txt";
		Scenes.Register ();
	}

	protected string Money { get => File.ReadAllText (file); set => File.WriteAllText (file, value); }
	protected static string Scene => Application.loadedLevelName;
	protected static void Play (params string[] steps) { foreach (var step in steps) Host.Play (step); }
	protected static GameObject Find (string name) => GameObject.Find (name);
	protected static string Text (string name) => Find (name).GetComponent<Text> ().text;
	protected static Vector3 At (string name) => Find (name).transform.position;
	protected static IEnumerable<GameObject> All (string name) => Frame.Scene.Where (o => o.name == name);
	protected static Touch Finger (float x, float y, TouchPhase phase) => new Touch { position = new Vector2 (x, y), phase = phase };

	protected static void Put (string name, float x, float y, float speed = 0) {
		Find (name).transform.position = new Vector3 (x, y);
		Find (name).GetComponent<Rigidbody2D> ().velocity = new Vector2 (speed, 0);
	}

	/// <summary>Passengers waiting at the first bus stop, by x.</summary>
	protected static float[] Waiting => Frame.Scene.Where (o => o.GetComponent<Passenger> () != null && o.transform.position.x < 210)
		.Select (o => o.transform.position.x).OrderBy (x => x).ToArray ();
}

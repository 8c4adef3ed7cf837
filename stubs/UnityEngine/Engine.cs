// Plain stand-in for the Unity engine (not Unity): input, camera, sound, animation, application and time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The touches the host gives for the frame, in pixels from the bottom left of an 800 x 480 screen.</summary>
	public static class Input {
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
	}

	public static class Screen {
		internal const int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	/// <summary>An orthographic camera: the screen's centre is its x, y and the screen is 2 * orthographicSize units high.</summary>
	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main => Frame.Scene.FirstOrDefault (o => o.tag == "MainCamera")?.GetComponent<Camera> ();

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float unit = 2 * orthographicSize / Screen.height;
			return new Vector3 (transform.position.x + (position.x - Screen.width / 2f) * unit,
				transform.position.y + (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public class SpriteRenderer : Component {
		public string sortingLayerName = "Default";
		public Color color = Color.white;
	}

	public class AudioClip : Object { }

	/// <summary>Play only marks the source as playing; nothing is heard.</summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play () => isPlaying = true;
	}

	public class Animator : Component {
		readonly Dictionary<string, int> integers = new Dictionary<string, int> ();
		public void SetInteger (string name, int value) => integers[name] = value;
		public int GetInteger (string name) => integers.GetValueOrDefault (name);
	}

	public static class Application {
		internal static string levelToLoad;
		public static string persistentDataPath { get; set; } = ".";
		public static string loadedLevelName { get; internal set; }
		/// <summary>Set by Quit, for the host to stop on.</summary>
		public static bool quit { get; internal set; }
		public static void LoadLevel (string name) => levelToLoad = name;
		public static void Quit () => quit = true;
	}

	public static class Time {
		public static float deltaTime => 0.02f;
	}

	/// <summary>Each scene load starts the same sequence, so a session played twice repeats.</summary>
	public static class Random {
		static System.Random generator = new System.Random (1);
		internal static void Restart () => generator = new System.Random (1);
		public static int Range (int min, int max) => generator.Next (min, max);
	}

	/// <summary>Prints nothing: the host's output is the screen alone.</summary>
	public static class Debug {
		public static void Log (object message) { }
		public static void DrawLine (Vector3 start, Vector3 end) { }
	}
}

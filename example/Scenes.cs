// Example host: the game's scenes are not written, so each one is built here in code, with the objects,
// names, prefabs and inspector values that the game's scripts expect to find.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static void Register () {
		Frame.Register ("menu", Menu);
		Frame.Register ("credits", Credits);
		Frame.Register ("level", LevelSelect);
		for (int n = 1; n <= 4; n++) Frame.Register ("level" + n, Level);
	}

	static void Menu () {
		MainCamera (0, 0);
		var manager = new GameObject ("Menu Manager").AddComponent<MenuManager> ();
		Road (manager);
		manager.txtMoney = Label ("Money", 0, 3);
		Button<BtnStart> ("Start", 0, 1, 4);
		Button<BtnSceneChange> ("Credits", 0, -1, 4).scene = "credits";
		Button<BtnExit> ("Exit", 0, -3, 4);
	}

	static void Credits () {
		MainCamera (0, 0);
		var scroll = Label ("Credits", 0, -4, "Made by the game's developers. Thanks for playing!").gameObject.AddComponent<ScrollUp> ();
		scroll.scrollSpeed = 1;
		scroll.maxUp = 4;
		Button<BtnSceneChange> ("Back", 0, -3.5f, 4).scene = "menu";
	}

	/// <summary>Level n sits at x 3n - 7.5, y 0; its price rises with its fare.</summary>
	static void LevelSelect () {
		MainCamera (0, 0);
		new GameObject ("Level Manager").AddComponent<LevelManger> ().txtMoney = Label ("Money", 0, 3);
		int[] prices = { 20, 100, 300, 600 };
		for (int n = 1; n <= 4; n++) {
			var button = Button<BtnLevel> ("Level " + n, 3 * n - 7.5f, 0, 2.5f);
			button.scenename = "level" + n;
			button.priceToPay = prices[n - 1];
		}
		Button<BtnSceneChange> ("Back", 0, -3.5f, 4).scene = "menu";
	}

	static void Level () {
		var bus = At ("Player Bus", 15, -2.6f);
		bus.tag = "Player";
		Player player = Drive<Player> (bus, 3, 1, 10, 10, 20);
		bus.AddComponent<AudioSource> ();
		bus.AddComponent<AudioSource> ();
		player.oilReduce = 0.002f;
		player.carCrush = new AudioClip ();
		player.score = Label ("Score", 0, 0);
		player.oildisplay = new GameObject ("Oil Bar").transform;
		MainCamera (20, 0).AddComponent<CameraMove> ();

		var manager = new GameObject ("Game Manager").AddComponent<GameManager> ();
		Road (manager);
		var oil = Prefab ("oil", 0.8f, 0.8f, true);
		oil.AddComponent<AudioSource> ();
		oil.AddComponent<OilHit> ().oil = 0.3f;
		manager.oil = oil;
		manager.display = Label ("Display", 0, 0);
		manager.txtTime = Label ("Time", 0, 0);
		manager.timeLeft = 90;
		manager.waitAfterStop = 2;
		manager.AfterGameScene = "level";

		Drive<EnemyBot> (At ("Enemy Bus 1", 50, -2.6f), 3, 1, 5, 5, 20);
		Drive<EnemyBot> (At ("Enemy Bus 2", 100, -2.6f), 3, 1, 5, 5, 20);

		var light = At ("Traffic Light", 120, 0.4f);
		light.AddComponent<Animator> ();
		light.AddComponent<AudioSource> ();
		Box (light, 0, 0, true);
		light.AddComponent<TrafficLight> ().moneyToCut = 20;
	}

	/// <summary>The road and its traffic, stops and obstacles, for MenuManager or GameManager: segments 5 units long from x 0.</summary>
	static void Road (dynamic manager) {
		manager.road = Prefab ("road", 0, 0);
		manager.hilux = Car ("hilux", false);
		manager.taxi = Car ("taxi", false);
		manager.saloon = Car ("saloon", false);
		manager.hiluxLeft = Car ("hiluxLeft", true);
		manager.taxiLeft = Car ("taxiLeft", true);
		manager.saloonLeft = Car ("saloonLeft", true);

		var coin = Frame.Prefab ("coin");
		coin.AddComponent<SpriteRenderer> ();
		coin.AddComponent<coinscript> ();
		var stop = Frame.Prefab ("busstop");
		var busStop = stop.AddComponent<BusStop> ();
		busStop.time = 3;
		busStop.man = Person ("man", coin);
		busStop.woman = Person ("woman", coin);
		busStop.student = Person ("student", coin);
		manager.busstop = stop;

		var slowdown = Prefab ("slowdown", 1, 1.6f, true);
		slowdown.AddComponent<AudioSource> ();
		slowdown.AddComponent<Slowdown> ();
		manager.slowdown = slowdown;
		var block = Prefab ("block", 1, 1.6f, false);
		block.tag = "Car";
		block.layer = LayerMask.NameToLayer ("Car");
		block.AddComponent<Block> ();
		manager.block = block;

		manager.X = 0f;
		manager.Y = 0.4f;
		manager.length = 5f;
	}

	/// <summary>A passenger's box reaches a bus in the curb lane (y -2.6) but not one in the lane above.</summary>
	static GameObject Person (string name, GameObject coin) {
		var person = Prefab (name, 0.8f, 3, true);
		person.layer = LayerMask.NameToLayer ("Passenger");
		person.AddComponent<Passenger> ().coin = coin;
		return person;
	}

	static GameObject Car (string name, bool left) {
		var car = Frame.Prefab (name);
		car.tag = "Car";
		if (left) Drive<BotInverse> (car, 2.4f, -1, 4, -1, 20);
		else Drive<Bot> (car, 2.4f, 1, 4, 5, 20);
		return car;
	}

	/// <summary>
	/// A vehicle on the "Car" layer: sprite, body, box 1.6 high, two wheels first (the scripts spin children 0
	/// and 1), then its sensor lines, outside its own box: ahead, and along the lanes above and below.
	/// </summary>
	static T Drive<T> (GameObject vehicle, float length, float ahead, float maxspeed, float speed, float stopSpeed) where T : MonoBehaviour, new () {
		vehicle.layer = LayerMask.NameToLayer ("Car");
		vehicle.AddComponent<SpriteRenderer> ();
		vehicle.AddComponent<Rigidbody2D> ();
		Box (vehicle, length, 1.6f);
		float half = length / 2;
		Child (vehicle, "wheel", -half + 0.5f, -0.8f);
		Child (vehicle, "wheel", half - 0.5f, -0.8f);
		dynamic script = vehicle.AddComponent<T> ();
		script.frontspot1 = Child (vehicle, "front", ahead * (half + 0.1f), 0);
		script.frontspot2 = Child (vehicle, "front", ahead * (half + 1.6f), 0);
		script.upspot1 = Child (vehicle, "up", -half, 2);
		script.upspot2 = Child (vehicle, "up", half, 2);
		script.downspot1 = Child (vehicle, "down", -half, -2);
		script.downspot2 = Child (vehicle, "down", half, -2);
		script.maxspeed = maxspeed;
		script.speed = speed;
		script.stopSpeed = stopSpeed;
		return script;
	}

	/// <summary>A prefab with a sprite, and a box when it has a size.</summary>
	static GameObject Prefab (string name, float width, float height, bool trigger = false) {
		var prefab = Frame.Prefab (name);
		prefab.AddComponent<SpriteRenderer> ();
		if (width > 0) Box (prefab, width, height, trigger);
		return prefab;
	}

	/// <summary>A button: a sprite, a click sound and a box 1.5 units high.</summary>
	static T Button<T> (string name, float x, float y, float width) where T : MonoBehaviour, new () {
		var button = At (name, x, y);
		button.AddComponent<SpriteRenderer> ();
		button.AddComponent<AudioSource> ();
		Box (button, width, 1.5f);
		return button.AddComponent<T> ();
	}

	static GameObject MainCamera (float x, float y) {
		var camera = At ("Main Camera", x, y);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ().orthographicSize = 5;
		return camera;
	}

	static Text Label (string name, float x, float y, string text = "") {
		var label = At (name, x, y).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static void Box (GameObject o, float width, float height, bool trigger = false) {
		var box = o.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (width, height);
		box.isTrigger = trigger;
	}

	static GameObject At (string name, float x, float y) {
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, y);
		return o;
	}

	static Transform Child (GameObject parent, string name, float x, float y) {
		var child = new GameObject (name).transform;
		child.parent = parent.transform;
		child.localPosition = new Vector3 (x, y);
		return child;
	}
}

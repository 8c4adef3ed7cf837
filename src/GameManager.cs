/*
 * Builds a 200-segment level when the scene starts, then runs the countdown and the end-of-round
 * checks on every frame. Start loads the saved money total into Player.money and lays road pieces
 * at X + length * i. It then places bus stops, oil pickups, cars facing both ways, slowdowns and
 * blocks by index rules and random draws. Update ends the round on time out, empty Player.oil or
 * the static gameover flag set through GameOver, and after waitAfterStop seconds it loads
 * AfterGameScene. Only the time-out branch writes Player.money back to the file.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public GameObject road;
	public GameObject hilux;
	public GameObject taxi;
	public GameObject saloon;

	public GameObject hiluxLeft;
	public GameObject taxiLeft;
	public GameObject saloonLeft;
	
	public GameObject busstop;
	public GameObject slowdown;
	public GameObject block;
	public GameObject oil;

	public float X;
	public float Y;

	public float length;
	public float waitAfterStop;

	public Text display;
	public Text txtTime;
	public int timeLeft;
	private float tickLeft;

	public string AfterGameScene;

	/// <summary>
	/// Static so that the static GameOver can set it without an instance; Start resets it because a
	/// static value outlives a scene load.
	/// </summary>
	private static bool gameover;
	private float ticktime;
	private bool gameend;
	private string path;

	// Use this for initialization
	void Start () {

		// This is the same file path that MenuManager and LevelManger read.
		path = Application.persistentDataPath + "\\money.txt";

		if (File.Exists(path)) {
			string content = File.ReadAllText(path);
			// int.Parse throws if the file holds anything but an integer.
			Player.money = int.Parse(content);
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		gameover = false;

		gameend = false;

		tickLeft = 0;
		ticktime = 0;
		int saloonCount = 0;

		int hiluxCount = 0;
		int taxiCount = 0;

		for (int i = 0; i < 200; i++) {

			// Every spawn in this pass shares the segment's x, for example X = 0, length = 5, i =
			// 3 gives x = 15.
			Vector3 position = new Vector3 (X + length * i, Y);

			Instantiate (road.gameObject, position, Quaternion.identity);

			// lorR picks one of two lanes for cars and oil, and laneToRun picks one of the four
			// lane heights -2.6, -0.6, 1.4 or 3.4 for obstacles.
			int lorR = Random.Range (0, 2);

			int carType = Random.Range (0, 3);
			int laneToRun = Random.Range (0, 4);

			// This gives stops at i = 40, 60, ... 180, eight in all.
			if( i%20==0 && i > 20 && i < 190) {
				Vector3 position_busStop = new Vector3 (X + length * i,-4.8f);
				Instantiate (busstop, position_busStop, Quaternion.identity);
			}

			// Oil appears at i = 0, 9, ... 189 and only in the two upper lanes.
			if( i%9 == 0 && i < 190 ){
				float oilY;
				if (lorR == 1) {
					oilY = 1.4f;
				} else {
					oilY = 3.4f;
				}
				Vector3 position_oil = new Vector3 (X + length * i, oilY);
				Instantiate (oil, position_oil, Quaternion.identity);
			}

			// Together with the next block, every 7th segment gets a right-facing car in a lower
			// lane and a left-facing car of the same type in an upper lane; with one lorR, lorR =
			// 1 puts them at -0.6 and 1.4.
			if (i % 7 == 0) {

				float y;

				if (lorR == 1) {
					y = -0.6f;
				} else {
					y = -2.6f;
				}

				Vector3 position2 = new Vector3 (X + length * i, y);

				if (carType == 0) {
					Instantiate (hilux, position2, Quaternion.identity);
					hiluxCount++;
				} else if (carType == 1) {
					Instantiate (taxi, position2, Quaternion.identity);
					taxiCount++;
				} else {
					Instantiate (saloon, position2, Quaternion.identity);
					saloonCount++;
				}

			}

			if (i % 7 == 0) {

				float y;

				if (lorR == 1) {
					y = 1.4f;
				} else {
					y = 3.4f;
				}

				Vector3 position2 = new Vector3 (X + length * i, y);

				if (carType == 0) {
					Instantiate (hiluxLeft, position2, Quaternion.identity);
					hiluxCount++;
				} else if (carType == 1) {
					Instantiate (taxiLeft, position2, Quaternion.identity);
					taxiCount++;
				} else {
					Instantiate (saloonLeft, position2, Quaternion.identity);
					saloonCount++;
				}

			}


			// The else-if lets a segment hold at most one of slowdown or block; a block also skips
			// car (i % 7) and bus stop (i % 20) indices, so i = 32 qualifies while i = 28 and i =
			// 40 do not.
			if (carType == 0 && i % 3 == 0) {
				float ypos = 0;
				switch (laneToRun) {
				case 0:
					ypos = -2.6f;
					break;
				case 1:
					ypos = -0.6f;
					break;
				case 2:
					ypos = 1.4f;
					break;
				case 3:
					ypos = 3.4f;
					break;
				}
				Vector3 position_slow = new Vector3 (X + length * i, ypos);
				Instantiate (slowdown, position_slow, Quaternion.identity);
			} else if (carType == 1 && i % 4 == 0 && i%7!=0 && i%20!=0 && i>30 && i<190) {
				float ypos = 0;
				switch (laneToRun) {
				case 0:
					ypos = -2.6f;
					break;
				case 1:
					ypos = -0.6f;
					break;
				case 2:
					ypos = 1.4f;
					break;
				case 3:
					ypos = 3.4f;
					break;
				}
				Vector3 position_block = new Vector3 (X + length * i, ypos);
				Instantiate (block, position_block, Quaternion.identity);
			}


		}
	}

	public static void GameOver(){
		gameover = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Resetting to 0 on each tick drops the overshoot, so each counted second runs slightly
		// over one second.
		tickLeft += Time.deltaTime;

		if (tickLeft > 1 && timeLeft > 0) {
			tickLeft = 0;
			timeLeft--;
			int minute = timeLeft / 60;
			int second = timeLeft % 60;
			// Seconds are not zero-padded, so 65 shows as "1:5".
			txtTime.text = "Time Left : " + minute + ":" + second;
		} else if (timeLeft == 0) {
			display.text = "Time Out";
			gameend=true;

			File.WriteAllText (path, "" + Player.money);
		}

		if (Player.oil <= 0) {
			display.text = "Oil Out" ;
			gameend=true;
		}

		// Both this block and the gameover block add to ticktime, so if both are set it advances
		// twice per frame.
		if (gameend) {
			ticktime+=Time.deltaTime;
			if(ticktime > waitAfterStop){
				Application.LoadLevel(AfterGameScene);
			}
		}

		if (gameover) {
						display.text = "GameOver";
						ticktime += Time.deltaTime;

						if (ticktime > waitAfterStop) {
								Application.LoadLevel (AfterGameScene);
						}

				} 
	}
}

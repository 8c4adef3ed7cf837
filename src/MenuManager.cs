/*
 * Loads the saved money total and shows it; when no file exists it creates one holding 50. It then
 * builds a 200-segment road scene with the same placement rules as GameManager, with three
 * differences: there are no oil pickups, right-facing cars start 500 units to the left of their
 * segment, and left-facing cars appear only every 15th segment. Update does nothing, so the scene
 * stays as Start built it.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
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
	
	public float X;
	public float Y;
	
	public float length;
	public float waitAfterStop;
	
	public int timeLeft;

	private string path;
	/// <summary>
	/// A local copy used only for the label; it is separate from Player.money and
	/// LevelManger.money.
	/// </summary>
	private int money;
	public Text txtMoney;
	
	// Use this for initialization
	void Start () {
		path = Application.persistentDataPath + "\\money.txt";
		
		if (File.Exists(path)) {
			string content = File.ReadAllText(path);
			money= int.Parse(content);
		} else {
			// Seeding the file means the later reads in LevelManger and GameManager find a value.
			File.WriteAllText(path, ""+50); // Write the text to the file
			money=50;
		}
		
		txtMoney.text= money+" Kyats";

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		int saloonCount = 0;
		int hiluxCount = 0;
		int taxiCount = 0;
		
		for (int i = 0; i < 200; i++) {
			
			Vector3 position = new Vector3 (X + length * i, Y);
			
			Instantiate (road.gameObject, position, Quaternion.identity);
			
			int lorR = Random.Range (0, 2);
			
			int carType = Random.Range (0, 3);
			int laneToRun = Random.Range (0, 4);
			
			if( i%20==0 && i > 20 && i < 190) {
				Vector3 position_busStop = new Vector3 (X + length * i,-4.8f);
				Instantiate (busstop, position_busStop, Quaternion.identity);
			}
			
			if (i % 7 == 0) {
				
				float  y;
				
				if (lorR == 1) {
					y = -0.6f;
				} else {
					y = -2.6f;
				}
				
				// The -500 shifts these cars behind their segment; for example, with length 5 and
				// i = 14 the car sits at X + 70 - 500 = X - 430.
				Vector3 position2 = new Vector3 (X + length * i -500, y);
				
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
			
			// i = 0, 15, ... 195 gives 14 left-facing cars against 29 right-facing ones; at shared
			// indices such as 0 or 105 both use the same lorR.
			if (i % 15 == 0) {
				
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
			
			
			// Obstacle rules match GameManager's: slowdowns on every 3rd segment when carType is
			// 0, otherwise blocks under the same index filters.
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

	// Update is called once per frame
	void Update () {
	}
}

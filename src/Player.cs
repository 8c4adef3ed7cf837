/*
 * Drives the player's bus and keeps the static money, oil and PASSENGER_PRICE that other scripts
 * read and change. Start sets oil to 0.8, the bottom lane -2.6 as the target, and the fare from
 * the scene name. Update line-casts three sensor pairs against the Car layer, and a Car collision
 * ends the game only when a sensor sees a car. FixedUpdate refreshes the UI, wraps x past 950 to
 * -15, maps touch quadrants to forward, stop, down and up, and moves lane changes in steps of 0.1
 * until the target is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	/// <summary>
	/// If the scene name matches no case in Start, the value stays as it was before (0 if it was
	/// never set).
	/// </summary>
	public static int PASSENGER_PRICE;

	public AudioClip carCrush;
	private AudioSource enginesound;

	private static AudioSource fxsound;

	private SpriteRenderer sr;
	private Rigidbody2D rb2d;
	public Text score;
	public float maxspeed;
	public float speed;
	public float stopSpeed;

	private int  movingY; //0 means not moving, 1 means moving up, -1 moving down
	/// <summary>
	/// Lane heights are -2.6, -0.6, 1.4 and 3.4, two units apart.
	/// </summary>
	private float targetY;

	public static int money;

	public Transform oildisplay;
	public static float oil;
	public float oilReduce;

	private bool spottedfront;
	private bool spottedup;
	private bool spotteddown;

	public Transform frontspot1;
	public Transform frontspot2;
	
	public Transform upspot1;
	public Transform upspot2;

	public Transform downspot1;
	public Transform downspot2;


	// Use this for initialization
	void Start () {

		// Needs at least two AudioSources on the object: index 0 for the engine and index 1 for
		// effects.
		enginesound = GetComponents<AudioSource> () [0];
		fxsound = GetComponents<AudioSource> () [1];
		rb2d = GetComponent<Rigidbody2D> ();
		sr = GetComponent<SpriteRenderer> ();
		movingY = 0;
		targetY = -2.6f;
		oil = 0.8f;
		spottedfront = false;
		spottedup = false;
		spotteddown = false;

		//calculate PASSENGER PRICE
		string loaded = Application.loadedLevelName;

		switch(loaded){
			
		case "level1":
			PASSENGER_PRICE = 25;
			break;

		case "level2":
			PASSENGER_PRICE = 50;
			break;

		case "level3":
			PASSENGER_PRICE = 100;
			break;

		case "level4":
			PASSENGER_PRICE = 200;
			break;

		}
	}

	public static void GetMoney(){
		money += PASSENGER_PRICE;
	}

	/// <summary>
	/// Clamped at zero, so money 30 minus 50 gives 0.
	/// </summary>
	public static void CutMoney(int m){
		money -= m;

		if (money < 0) {
			money = 0;
		}

	}

	/// <summary>
	/// Capped at a full tank, so 0.9 plus 0.3 gives 1, which is also the full width of the oil bar.
	/// </summary>
	public static void GetOil(float o){
		oil += o;
		if (oil > 1) {
			oil = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The mask 1 << layer sets only the Car layer bit, so the lines ignore everything else.
		spottedfront = Physics2D.Linecast (frontspot1.position, frontspot2.position, 1 << LayerMask.NameToLayer ("Car"));
		spottedup = Physics2D.Linecast (upspot1.position, upspot2.position, 1 << LayerMask.NameToLayer ("Car"));
		spotteddown = Physics2D.Linecast (downspot1.position, downspot2.position, 1 << LayerMask.NameToLayer ("Car"));
	}

	void OnCollisionEnter2D(Collision2D c){
		if (c.gameObject.tag == "Car") {
						// Contact with a car counts as a crash only when a sensor line saw a car
						// in the last Update.
						if (spottedfront || spottedup || spotteddown) {
								fxsound.clip = carCrush;
								fxsound.Play ();
								GameManager.GameOver ();
						}
				}
	}

	void FixedUpdate () {
		score.text = money + " Kyats";
		oildisplay.localScale = new Vector3 (oil, 1);

		if (transform.position.x > 950) {
						transform.position = new Vector2 (-15f, transform.position.y);
				}

		//change sound as car speeds
		enginesound.volume = (rb2d.velocity.x/speed)*0.3f + 0.3f;
		// At rest the volume is 0.3 and the pitch 1; at velocity.x equal to speed they rise to 0.6
		// and 1.3.
		enginesound.pitch = (rb2d.velocity.x/speed)*0.3f + 1;

		//check touches for controls
		var touches = Input.touches;
		foreach (Touch t in touches) {
						// The screen is split at pixel x = 400 and y = 200; a touch exactly on
						// either line matches none of the four, and several touches can fire
						// several actions in one step.
						if (t.position.x > 400 && t.position.y < 200) {
								MoveForward ();
						}

						if (t.position.x > 400 && t.position.y > 200) {
								Stop ();
						}

						if (t.position.x < 400 && t.position.y < 200) {
								MoveDown ();
						}

						if (t.position.x < 400 && t.position.y > 200) {
								MoveUp ();
						}
				}

		//rotate wheels
		if (rb2d.velocity.x > 0) {
						transform.GetChild (0).transform.Rotate (new Vector3 (0, 0, -1 * rb2d.velocity.x));
						transform.GetChild (1).transform.Rotate (new Vector3 (0, 0, -1 * rb2d.velocity.x));
				}

				//check lane
				if (movingY == 1 && transform.position.y < targetY) {
						transform.Translate (0, 0.1f, 0);
				}
		
				else if (movingY == 1 && transform.position.y > targetY) {
						transform.position=new Vector3(transform.position.x,targetY);
						movingY=0;
				}
		
		
				if (movingY == -1 && transform.position.y > targetY) {
						transform.Translate (0, -0.1f, 0);
				}
		
				else if (movingY == -1 && transform.position.y < targetY) {
						transform.position=new Vector3(transform.position.x,targetY);
						movingY=0;
				}


	}

	void MoveDown(){

				// The exact float comparisons only match lane heights that were set by snapping or
				// by the starting lane.
				if (movingY == 0 && transform.position.y!=-2.6f){
						if (transform.position.y == 3.4f) {
							targetY = 1.4f;
							sr.sortingLayerName="road2";
						}else if (transform.position.y == 1.4f) {
							targetY = -0.6f;
							sr.sortingLayerName="road3";
						}else if (transform.position.y == -0.6f) {
							targetY = -2.6f;
							sr.sortingLayerName="road4";
						}
				movingY = -1;
				}
		}

	void MoveUp(){
		
				if (movingY == 0 && transform.position.y != 3.4f) {
						if (transform.position.y == -2.6f) {
							targetY = -0.6f;
							sr.sortingLayerName="road4";
						}else if(transform.position.y == -0.6f) {
							targetY = 1.4f;
							sr.sortingLayerName="road3";
						}else if(transform.position.y == 1.4f) {
							targetY = 3.4f;
							sr.sortingLayerName="road2";
						}

					
					movingY = 1;
				}
		}

	void Stop(){

				// Braking pushes back only while moving forward, and any backward motion is
				// zeroed, so stopping never reverses the bus.
				if (rb2d.velocity.x > 0.01f) {
						rb2d.AddForce (new Vector2 (-stopSpeed, 0));
				}
				if (rb2d.velocity.x < 0) {
						rb2d.velocity = new Vector2 (0, rb2d.velocity.y);
				}
		}

	void MoveForward(){

				// Each accepted push drains oilReduce; pushes are refused at maxspeed or with no
				// oil.
				if (rb2d.velocity.x < maxspeed && oil > 0) {
					rb2d.AddForce (new Vector2 (speed, 0));
					oil -= oilReduce;
				}
		}
}

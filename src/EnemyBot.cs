/*
 * Drives a car rightward that also reacts to passengers. Besides its three Car-layer probes, each
 * physics step casts two lines on the Passenger layer at y -4.5 ahead of the car. A passenger
 * within 16 units pulls the car from lane -0.6 down to -2.6. A passenger within 5 units makes it
 * hold about speed 1 in that lower lane. Lane changes, braking and vertical sliding share the
 * movingY state, which is 0 when idle.
 */
using UnityEngine;

public class EnemyBot : MonoBehaviour {

	private SpriteRenderer sr;
	private Rigidbody2D rb2d;
	public float maxspeed;
	public float speed;
	public float stopSpeed;
	public Transform frontspot1;
	public Transform frontspot2;
	public Transform upspot1;
	public Transform upspot2;
	public Transform downspot1;
	public Transform downspot2;

	private int movingY;
	private float targetY;
	private bool spottedfront;
	private bool spottedup;
	private bool spotteddown;
	/// <summary>
	/// True when any Passenger-layer collider lies within 16 units ahead.
	/// </summary>
	private bool spottedPassenger;
	/// <summary>
	/// True when a passenger lies within 5 units ahead; used to slow down beside them.
	/// </summary>
	private bool spottedNearPassenger;

	private bool isUp;

	// Use this for initialization
	void Start () 
	{
		rb2d = GetComponent<Rigidbody2D> ();
		sr = GetComponent<SpriteRenderer> ();
		movingY = 0;
		targetY = -2.6f;
		spottedfront = false;
		spottedup = false;
		spotteddown = false;
		spottedPassenger = false;
		spottedNearPassenger = false;
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void FixedUpdate () 
	{
		if (transform.position.x > 950) {
		
			transform.position = new Vector2 (-15, transform.position.y);
		}
			
		// isUp changes only at y exactly -2.6 (false) or -0.6 (true); at any other y it keeps its
		// last value.
		if (transform.position.y == -2.6f) {

			isUp = false;
			sr.sortingLayerName = "road4";
		}
		else if (transform.position.y == -0.6f) {

			isUp = true;
			sr.sortingLayerName = "road3";

		}
			

		spottedfront = Physics2D.Linecast (frontspot1.position, frontspot2.position, 1 << LayerMask.NameToLayer ("Car"));
		spottedup = Physics2D.Linecast (upspot1.position, upspot2.position, 1 << LayerMask.NameToLayer ("Car"));
		spotteddown = Physics2D.Linecast (downspot1.position, downspot2.position, 1 << LayerMask.NameToLayer ("Car"));

		// At x 100 the far probe spans 100 to 116 and the near one spans 100 to 105, both along y
		// -4.5.
		Vector2 startPos = new Vector2 (transform.position.x,-4.5f);
		Vector2 endPos = new Vector2 (transform.position.x + 16,-4.5f);
		Vector2 endPos2 = new Vector2 (transform.position.x + 5,-4.5f);

		spottedPassenger = Physics2D.Linecast (startPos, endPos , 1 << LayerMask.NameToLayer ("Passenger"));
		spottedNearPassenger = Physics2D.Linecast (startPos, endPos2 , 1 << LayerMask.NameToLayer ("Passenger"));

		Debug.Log (spottedPassenger);

		// This MoveDown can start a move before the obstacle logic runs; any later MoveUp or
		// MoveDown in the same step then does nothing, because movingY is no longer 0.
		if (isUp == true && spotteddown == false && spottedPassenger == true)
		{
			
			MoveDown ();
		}


		if (spottedfront == true)
		{
			Stop ();

			if (isUp == true && spotteddown == false) {
				MoveDown ();
			} else if (isUp == false && spottedup == false) {
				MoveUp ();
			}
		} 
		else 
		{

			// Only in the lower lane: above speed 1 it brakes, and at or below 1 it pushes
			// forward, so it hovers near speed 1 beside a passenger.
			if (isUp == false && spottedNearPassenger == true) {

				if (rb2d.velocity.x > 1) {

					Stop ();
				} else {
				
					MoveForward (); 
				}
			}
			else
				MoveForward (); 
		}

		// The wheels spin only while the car moves right, at a rate that follows its speed.
		if (rb2d.velocity.x> 0)
		{
			transform.GetChild (0).transform.Rotate (new Vector3 (0, 0, -rb2d.velocity.x));
			transform.GetChild (1).transform.Rotate (new Vector3 (0, 0, -rb2d.velocity.x));
		}

		if (movingY == 1) {
			if (transform.position.y < targetY) {
				transform.Translate (0, 0.1f, 0);
			}
			else if (transform.position.y >= targetY) {
				// The snap makes y equal targetY exactly, so the == lane checks at the top of
				// FixedUpdate match again.
				transform.position = new Vector3 (transform.position.x, targetY);
				movingY = 0;
			}
		}

		if (movingY == -1) {
			if (transform.position.y > targetY) {
				transform.Translate (0, -0.1f, 0);
			}
			else if (transform.position.y <= targetY) {
				transform.position = new Vector3 (transform.position.x, targetY);
				movingY = 0;
			}
		}
		 

	}

	void MoveDown ()
	{
		if (movingY == 0) 
		{
			// Nothing starts at -2.6; a y that matches no lane still sets movingY, using the
			// previous targetY.
			if (transform.position.y != -2.6f) 
			{
				if (transform.position.y == 3.4f) {
					targetY = 1.4f;
					sr.sortingLayerName = "road2";
				} else if (transform.position.y == 1.4f) {
					targetY = -0.6f;
					sr.sortingLayerName = "road3";
				} else if (transform.position.y == -0.6f) {
					targetY = -2.6f;
					sr.sortingLayerName = "road4";
				}

				movingY = -1;
			}
		}
	}

	void MoveUp ()
	{
		if (movingY == 0) 
		{
			if (transform.position.y != 3.4f) 
			{
				if (transform.position.y == -2.6f) {
					targetY = -0.6f;
					sr.sortingLayerName = "road4";
				} else if (transform.position.y == -0.6f) {
					targetY = 1.4f;
					sr.sortingLayerName = "road3";
				} else if (transform.position.y == 1.4f) {
					targetY = 3.4f;
					sr.sortingLayerName = "road2";
				}

				movingY = 1;
			}
		}
	}

	void Stop ()
	{
		if (rb2d.velocity.x > 0.01f) 
		{
			// Braking force is applied while speed is above 0.01; any reverse speed is zeroed
			// below.
			rb2d.AddForce (new Vector2 (-stopSpeed, 0));
		}

		if (rb2d.velocity.x < 0) 
		{
			rb2d.velocity = new Vector2 (0, rb2d.velocity.y);
		}
	}

	void MoveForward ()
	{

		// The cap is checked before the push, so one step can carry speed past maxspeed.
		if (rb2d.velocity.x < maxspeed) 
		{
			rb2d.AddForce (new Vector2 (speed,0));
		}
	}

}

/*
 * Drives a car rightward across four lanes at y -2.6, -0.6, 1.4 and 3.4. Each physics step wraps
 * x, reads the current lane, casts three lines on the Car layer, and then either brakes and tries
 * a lane change or accelerates. It finally slides toward targetY. movingY is the shared
 * lane-change state: MoveUp and MoveDown start a move only while it is 0, and FixedUpdate resets
 * it on arrival.
 */
using UnityEngine;

public class Bot : MonoBehaviour {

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

	/// <summary>
	/// 0 when idle, 1 while rising and -1 while sinking toward targetY.
	/// </summary>
	private int movingY;
	private float targetY;
	private bool spottedfront;
	private bool spottedup;
	private bool spotteddown;

	/// <summary>
	/// Set only when y is exactly -2.6 (false) or -0.6 (true); at any other y it keeps its last
	/// value.
	/// </summary>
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
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void FixedUpdate () 
	{
		// Past x 950 the car jumps back to x -15 and keeps its lane.
		if (transform.position.x > 950) {
		
			transform.position = new Vector2 (-15, transform.position.y);
		}
			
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



		if (spottedfront == true)
		{
			Stop ();

			// From -0.6 it only tries to go down and from -2.6 only up; if that neighbour lane is
			// blocked it just keeps braking behind the car.
			if (isUp == true && spotteddown == false) {
				MoveDown ();
			} else if (isUp == false && spottedup == false) {
				MoveUp ();
			}
		} 
		else 
		{
			MoveForward (); 
		}

		// Spins the wheels, the first two children, in proportion to forward speed; they must
		// exist or GetChild throws.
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
				// Snapping exactly to targetY lets the == lane checks match; twenty steps of 0.1
				// from -2.6 can land slightly off -0.6.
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
			// Steps one lane down; a y that matches no lane still sets movingY, using the previous
			// targetY.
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
			// Braking force is applied only while speed is above 0.01; any reverse speed is cut to
			// zero below.
			rb2d.AddForce (new Vector2 (-stopSpeed, 0));
		}

		if (rb2d.velocity.x < 0) 
		{
			rb2d.velocity = new Vector2 (0, rb2d.velocity.y);
		}
	}

	void MoveForward ()
	{

		// The cap is checked before the push, so one step can carry speed slightly past maxspeed.
		if (rb2d.velocity.x < maxspeed) 
		{
			rb2d.AddForce (new Vector2 (speed,0));
		}
	}

}

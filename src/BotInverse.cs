/*
 * Drives a car leftward across the same four lanes. It wraps from x below -20 to x 1000 and reads
 * isUp at lanes 1.4 and 3.4. Its speed cap and wheel spin work on negative x velocity. Each
 * physics step probes three lines on the Car layer, then either brakes and tries a lane change or
 * accelerates, and finally slides toward targetY. movingY guards MoveUp and MoveDown so that only
 * one lane change runs at a time.
 */
using UnityEngine;

public class BotInverse : MonoBehaviour {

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
	/// True at y 3.4 and false at 1.4; at any other y it keeps its last value.
	/// </summary>
	private bool isUp;

	// Use this for initialization
	void Start () 
	{
		rb2d = GetComponent<Rigidbody2D> ();
		sr = GetComponent<SpriteRenderer> ();
		movingY = 0;
		// The initial target only matters if a move starts at a y that matches no lane.
		targetY = 1.4f;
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
		if (transform.position.x < -20) {

			transform.position = new Vector2 (1000, transform.position.y);
		}

		if (transform.position.y == 1.4f) {

			isUp = false;
			sr.sortingLayerName = "road2";
		}
		else if (transform.position.y == 3.4f) {

			isUp = true;
			sr.sortingLayerName = "road1";

		}
			

		spottedfront = Physics2D.Linecast (frontspot1.position, frontspot2.position, 1 << LayerMask.NameToLayer ("Car"));
		spottedup = Physics2D.Linecast (upspot1.position, upspot2.position, 1 << LayerMask.NameToLayer ("Car"));
		spotteddown = Physics2D.Linecast (downspot1.position, downspot2.position, 1 << LayerMask.NameToLayer ("Car"));



		if (spottedfront == true)
		{
			Stop ();

			// From 3.4 it only tries to go down and from 1.4 only up; a blocked neighbour lane
			// leaves it braking.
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

		if (rb2d.velocity.x< 0)
		{
			// Velocity is negative here, so -velocity.x turns the wheels the opposite way to a
			// rightward-moving car.
			transform.GetChild (0).transform.Rotate (new Vector3 (0, 0, -rb2d.velocity.x));
			transform.GetChild (1).transform.Rotate (new Vector3 (0, 0, -rb2d.velocity.x));
		}

		if (movingY == 1) {
			if (transform.position.y < targetY) {
				transform.Translate (0, 0.1f, 0);
			}
			else if (transform.position.y >= targetY) {
				// Snapping to targetY keeps the later == lane checks exact despite the accumulated
				// 0.1 steps.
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
			if (transform.position.y != -2.6f) 
			{
				// Moving down sets the layer of the lane being entered: going from 1.4 to -0.6
				// sets road3.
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
				// Moving up keeps the layer of the lane being left: going from 1.4 to 3.4 sets
				// road2.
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
		// Small threshold before braking; any positive speed is then zeroed below.
		if (rb2d.velocity.x < -0.01f) 
		{
			// stopSpeed pushes rightward to slow a car that is moving left.
			rb2d.AddForce (new Vector2 (stopSpeed, 0));
		}

		if (rb2d.velocity.x > 0) 
		{
			rb2d.velocity = new Vector2 (0, rb2d.velocity.y);
		}
	}

	void MoveForward ()
	{

		// Force is applied only while the leftward speed is under maxspeed.
		if (rb2d.velocity.x > -maxspeed) 
		{
			// speed is added unchanged, so the car only drives left when speed is negative.
			rb2d.AddForce (new Vector2 (speed,0));
		}
	}

}

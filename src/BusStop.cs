/*
 * Every time seconds, spawns one pedestrian (man, woman or student, picked at random) at the first
 * free slot. The slots are five 0.2-wide probes one unit apart, starting one unit right of the
 * stop at y -4.8.
 */
using UnityEngine;

public class BusStop : MonoBehaviour {

	public GameObject man;
	public GameObject woman;
	public GameObject student;

	public float time;
	private float tick;

	// Use this for initialization
	void Start () {

		tick = 0;
	
	}
	
	// Update is called once per frame
	void Update () {

		tick += Time.deltaTime;

		if (tick > time) {
		
			tick = 0;
			for (int i = 0; i < 5; i++) {
			
				float x = transform.position.x + 1;
				Vector2 from = new Vector2 (x + i, -4.8f);
				Vector2 to = new Vector2 (x + i + 0.2f, -4.8f);
				Debug.DrawLine (from, to);

				// No layer mask is used, so any collider blocks a slot; if all five slots are
				// taken nothing spawns, and tick has already reset.
				if (!Physics2D.Linecast (from, to)) {
				
					// Integer Random.Range excludes 3, so only cases 0 to 2 occur.
					switch (Random.Range (0, 3)) {
					case 0:
						Instantiate (man, new Vector3 (from.x, from.y), Quaternion.identity);
						break;
					case 1:
						Instantiate (woman, new Vector3 (from.x, from.y), Quaternion.identity);
						break;
					case 2:
						Instantiate (student, new Vector3 (from.x, from.y), Quaternion.identity);
						break;
					}


					// Only one pedestrian spawns per cycle.
					break;
				
				}
			
			}
		
		}

	
	}
}

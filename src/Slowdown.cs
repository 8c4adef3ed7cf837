using UnityEngine;

public class Slowdown : MonoBehaviour {
	private AudioSource slip;

		// Use this for initialization
		void Start () {
				slip = GetComponent<AudioSource> ();
		}
		
		// Update is called once per frame
		void Update () {
	
		}

		void OnTriggerEnter2D(Collider2D c){

				if (c.gameObject.tag == "Player") {
						slip.Play ();
				}

				// Applies to any body entering, not just the player: x speed is cut to a third and
				// y zeroed.
				c.attachedRigidbody.velocity = new Vector2 (c.attachedRigidbody.velocity.x / 3, 0);
		}
}

/*
 * Runs a fine zone on a whole-second cycle from 0 to 25: for seconds 16 to 25 the trigger box is
 * 7x7, and otherwise it is 0x0. A player inside when a second ticks in that window loses
 * moneyToCut once, and leaving resets this. The count goes to the Animator as "second".
 */
using UnityEngine;

public class TrafficLight : MonoBehaviour {
		private AudioSource whistle;
		private Animator anim;
		private int second;
		private float tick;
		private BoxCollider2D box;
		private bool playerIsIn;
		private bool hasCut;

		public int moneyToCut;
		// Use this for initialization
		void Start () {
				whistle = GetComponent<AudioSource> ();
				anim = GetComponent<Animator> ();
				box = GetComponent<BoxCollider2D> ();
				second = 0;
				tick = 0;
				playerIsIn = false;
				hasCut = false;
		}
		
		// Update is called once per frame
		void Update () {
				// second counts whole seconds through a 0..25 cycle and is passed on to the Animator.
				tick += Time.deltaTime;

				if (tick > 1) {
						tick = 0;
						second++;

						if (second > 15 && second <= 25) {
								box.size = new Vector2 (7, 7);
								// Checked only when a second ticks, so entering mid-second is
								// fined at the next tick.
								if (playerIsIn && !hasCut) {
										whistle.Play ();
										Player.CutMoney(moneyToCut);
										hasCut = true;
								}
						} else {
								box.size = new Vector2 (0, 0);
						}

						if (second > 25) {
								second = 0;
						}


						anim.SetInteger ("second", second);
				}
		}

		void OnTriggerEnter2D(Collider2D c){
				if (c.gameObject.tag == "Player") {
						playerIsIn = true;
				}
		}

		void OnTriggerExit2D(Collider2D c){
				if (c.gameObject.tag == "Player") {
						playerIsIn = false;
						// Clearing hasCut on exit lets the player be fined again on a later entry.
						hasCut = false;
				}
		}
}

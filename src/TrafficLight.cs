using UnityEngine;

public class TrafficLight : MonoBehaviour {
		private AudioSource whistle;
		private Animator anim;
		private int s;
		private float tick;
		private BoxCollider2D b;
		private bool playerIsIn;
		private bool hasCut;

		public int moneyToCut;
		// Use this for initialization
		void Start () {
				whistle = GetComponent<AudioSource> ();
				anim = GetComponent<Animator> ();
				b = GetComponent<BoxCollider2D> ();
				s = 0;
				tick = 0;
				playerIsIn = false;
				hasCut = false;
		}
		
		// Update is called once per frame
		void Update () {
				// s counts whole seconds through a 0..25 cycle; the Animator reads it as "second".
				tick += Time.deltaTime;

				if (tick > 1) {
						tick = 0;
						s++;

						// During seconds 16-25 the trigger grows to 7x7 and the player is fined
						// once per stay; otherwise it shrinks to zero.
						if (s > 15 && s <= 25) {
								b.size = new Vector2 (7, 7);
								if (playerIsIn && !hasCut) {
										whistle.Play ();
										Player.CutMoney(moneyToCut);
										hasCut = true;
								}
						} else {
								b.size = new Vector2 (0, 0);
						}

						if (s > 25) {
								s = 0;
						}


						anim.SetInteger ("second", s);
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
						// Leaving resets hasCut so the next red phase can fine again.
						hasCut = false;
				}
		}
}

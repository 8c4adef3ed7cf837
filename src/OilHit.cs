using UnityEngine;

/// <summary>
/// Fuel pickup: on player contact adds oil, then floats up and is destroyed after half a second.
/// </summary>
public class OilHit : MonoBehaviour {
		private SpriteRenderer spriteRenderer;
		private AudioSource oilSound;
		public  float oil;
		private float tick;
		private bool isEaten;
		// Use this for initialization
		void Start () {
				tick = 0f;
				spriteRenderer = GetComponent<SpriteRenderer> ();
				oilSound = GetComponent<AudioSource> ();
		}
	
		// Update is called once per frame
		void Update () {
				if (isEaten) {
						tick += Time.deltaTime;
						transform.Translate (0, 0.1f, 0);
						if (tick > 0.5f) {
								Destroy (gameObject);
						}
				}
		}


		/// <summary>
		/// Only the first contact counts; a second one during the float-away adds nothing.
		/// </summary>
		void OnTriggerEnter2D(Collider2D c){
				if (c.gameObject.tag == "Player" && !isEaten) {
						oilSound.Play ();
						Player.GetOil (oil);
						spriteRenderer.color = Color.gray;
						isEaten = true;
				}
		}
}

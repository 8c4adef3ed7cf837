/*
 * Roadside passenger that is picked up while a body stays in its trigger. The player, moving under
 * 0.5 in x, spawns a coin, earns Player.GetMoney and removes it; enemy buses under 1 only remove
 * it.
 */
using UnityEngine;

public class Passenger : MonoBehaviour {
		public GameObject coin;
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
	
		}
		void OnTriggerStay2D(Collider2D c){
				if (c.gameObject.tag == "Player") {

						Vector2 playerspeed = c.attachedRigidbody.velocity;
			
						if (playerspeed.x < 0.5) {
								Instantiate (coin, transform.position, Quaternion.identity);
								Player.GetMoney ();
								Destroy (gameObject);
						}
			
		
				}


		
				// Enemy buses are matched by object name, and no money is added for them.
				if (c.gameObject.name == "Enemy Bus 1" || c.gameObject.name == "Enemy Bus 2") {
			
						if (c.attachedRigidbody.velocity.x < 1f) {
								Instantiate (coin, transform.position, Quaternion.identity);
								Destroy (gameObject);
						}
			
			
				}
		}
}

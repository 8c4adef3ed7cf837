using UnityEngine;

public class coinscript : MonoBehaviour {
	private float tick;

		// Use this for initialization
		void Start () {
				tick = 0;
		}

		// Update is called once per frame
		void FixedUpdate () {
				// Rises 0.05 per physics tick and is removed after 1.2 seconds.
				transform.Translate (0f, 0.05f, 0f);
		}

		void Update () {
				tick+=Time.deltaTime;

				if (tick > 1.2) {
						Destroy(gameObject);
				}
		}
}

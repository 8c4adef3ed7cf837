using UnityEngine;

public class ScrollUp : MonoBehaviour {
	public float maxUp;
	public float scrollSpeed;
	float originPos;
		// Use this for initialization
		void Start () {
		originPos=transform.position.y;
		}
		
		// Update is called once per frame
		void Update () {
		// Wraps to x 0 and the starting y once above maxUp.
		transform.Translate (0, scrollSpeed * Time.deltaTime, 0);
		if(transform.position.y>maxUp){
			transform.position=new Vector3(0,originPos);
		}
		}
}

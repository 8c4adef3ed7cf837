using UnityEngine;

public class CameraMove : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Looks the bus up by name every frame; the object must be called "Player Bus".
		float playerX = GameObject.Find ("Player Bus").transform.position.x;

		// Keeps the bus five units left of center with fixed y and z -10.
		Vector3 newPosition = new Vector3 (playerX + 5, 0, -10);

		transform.position = newPosition;

	}
}

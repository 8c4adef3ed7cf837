/*
 * Sets the sprite's sorting layer once at Start from its row: y is cast to int, which truncates
 * toward zero, so y -2.6 gives -2 (road4) and -0.6 gives 0 (road3).
 */
using UnityEngine;

public class Block : MonoBehaviour {

	// Use this for initialization
	void Start () {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();

        switch ((int)transform.position.y)
        {     
            case -2: sr.sortingLayerName = "road4";
                break;

            case 0: sr.sortingLayerName = "road3";
                break;

            case 1: sr.sortingLayerName = "road2";
                break;

            case 3: sr.sortingLayerName = "road1";
                break;
                    
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

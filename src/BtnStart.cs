/*
 * Plays the click sound and loads the fixed scene "level" when exactly one touch ends over this
 * object's box collider.
 */
using UnityEngine;

public class BtnStart : MonoBehaviour {

    private BoxCollider2D box;
    private AudioSource click;
    // Use this for initialization
    void Start () {
        box = GetComponent<BoxCollider2D>();
        click = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.touchCount == 1)
        {
            // The touch is converted to world space through the main camera before the overlap
            // test.
            if (box.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position)))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    click.Play();
                    Application.LoadLevel("level");
                }
            }
        }
    }
}

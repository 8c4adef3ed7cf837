/*
 * Quits the application when a single touch ends on this object's box collider, playing the click
 * sound first; touches with more than one finger do nothing.
 */
using UnityEngine;

public class BtnExit : MonoBehaviour {

    private BoxCollider2D box;
    private AudioSource click;

    // Use this for initialization
    void Start () {
        click = GetComponent<AudioSource>();
        box = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.touchCount == 1)
        {
            // The touch position is mapped through the main camera before the collider test.
            if (box.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position)))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    click.Play();
                    Application.Quit();
                }
            }
        }
    }
}

/*
 * Plays the click sound and loads the scene named by the scene field when exactly one touch ends
 * over this object's box collider, tested in main-camera world space.
 */
using UnityEngine;

public class BtnSceneChange : MonoBehaviour {

    private BoxCollider2D box;
    private AudioSource click;
    public string scene;

    // Use this for initialization
    void Start () {
        box = GetComponent<BoxCollider2D>();
        click = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.touchCount == 1)
        {
            if (box.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position)))
            {
                // Acting on Ended makes the button fire on release rather than on press.
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    
                        click.Play();
                        Application.LoadLevel(scene);
                    
                }
            }
        }
    }
}

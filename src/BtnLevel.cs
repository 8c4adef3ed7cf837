/*
 * Loads scenename when a single touch ends on the collider, charging priceToPay from
 * LevelManger.money. The gray tint is chosen once at Start, but affordability is rechecked on
 * every touch.
 */
using UnityEngine;

public class BtnLevel : MonoBehaviour {

    private SpriteRenderer sr;
    private AudioSource click;
    public string scenename;
    private BoxCollider2D box;
    public int priceToPay;
    
    // Use this for initialization
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        box = GetComponent<BoxCollider2D>();
        click = GetComponent<AudioSource>();
		if (LevelManger.money < priceToPay) {
		
			sr.color = Color.gray;
		}
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1)
        {
            if (box.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position)) && LevelManger.money >= priceToPay)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    click.Play();
					// Money is reduced before UpdateMoney is called and before the scene loads.
					LevelManger.money -= priceToPay;
					LevelManger.UpdateMoney ();
                    Application.LoadLevel(scenename);
                }
            }
        }
    }
}

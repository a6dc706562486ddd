/*
 * A speed pickup. When anything whose name lacks "Saw" enters its trigger, it sets the bubble's
 * velocity straight up at speed, removes itself and awards points with a floating popup.
 */
using UnityEngine;

public class candySpeedScript : MonoBehaviour
{
    public MenuControl menuControl;
    public float speed;
    public Animator speed1;
    // Use this for initialization
    void Start()
    {
        menuControl = GameObject.Find("GameController").GetComponent<MenuControl>();
        speed1 = GameObject.Find("plustext1").GetComponent<Animator>();
        speed1.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.name.Contains("Saw"))
        {
            GameObject.Find("bub1").GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
            Destroy(this.gameObject);
            if (speed1.enabled == false){
                speed1.enabled = true;
            }
            // Pickups slower than 3.2 give 147 points and faster ones give 222. Either way the
            // shared popup moves 0.8 units right of the pickup and restarts from its first frame.
            if (speed < 3.2f)
            {
                menuControl.AddScoreWithItem(147);

                speed1.transform.position = new Vector3(transform.position.x + 0.8f, transform.position.y, 0);
                speed1.Play("plus1", -1, 0f);
            }
            else {
                menuControl.AddScoreWithItem(222);

                speed1.transform.position = new Vector3(transform.position.x + 0.8f, transform.position.y, 0);

                speed1.Play("plus1", -1, 0f);

            }
        }
    }
}

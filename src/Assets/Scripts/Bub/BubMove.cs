/*
 * Steers the player's bubble. It launches upward, and each click or touch in the lower
 * three-quarters of the screen pushes it sideways with a small random variation. Arrow keys move
 * or lift it directly. All input stops once MenuControl's end canvas is shown. Touching any
 * trigger whose name lacks "soap_bar" or "candy" destroys the bubble and hands control to
 * MenuControl's lose sequence, and the life count is seeded from PlayerPrefs in Start.
 */
using UnityEngine;
using System.Collections;

public class BubMove : MonoBehaviour
{
    public float speed = 1f;
    public float velocity = 2f;
    /// <summary>
    /// Chooses the input branch in Update: true reads keyboard and mouse, false reads the first
    /// touch. Start sets it to true.
    /// </summary>
    public bool develop;
    public int ran;
    /// <summary>
    /// Random offset of plus or minus 0.1, added to each push so that taps vary slightly in
    /// strength.
    /// </summary>
    public float extraSpeed;
    /// <summary>
    /// Read from the PlayerPrefs key "life" in Start; on first run the key is created with 3.
    /// </summary>
    public int bubLife;
    private Rigidbody2D bubRigidbody2D;
    private SpriteRenderer spriteRendererR;
    private SpriteRenderer spriteRendererL;
    public MenuControl menuControl;
    // Use this for initialization
    void Start()
    {
        // The scene must contain an object named "GameController" carrying MenuControl, because
        // Update reads its canvasEnd every frame.
        menuControl = GameObject.Find("GameController").GetComponent<MenuControl>();
        if (PlayerPrefs.HasKey("life") == false)
        {
            PlayerPrefs.SetInt("life", 3); //number of start
            bubLife = 3;
        }
        else
        {
            bubLife = PlayerPrefs.GetInt("life");
        }
        develop = true;
        bubRigidbody2D = GetComponent<Rigidbody2D>();
        // Launches the bubble straight up at velocity units per second (2 by default) before any
        // input.
        bubRigidbody2D.velocity = new Vector2(0, velocity);
        spriteRendererR = GameObject.Find("blowRight").transform.GetComponent<SpriteRenderer>();
        spriteRendererL = GameObject.Find("blowLeft").transform.GetComponent<SpriteRenderer>();
        // Both blow sprites start fully transparent. A push makes one of them opaque, and Wait
        // clears it again.
        spriteRendererR.color = new Color(1, 1, 1, 0);
        spriteRendererL.color = new Color(1, 1, 1, 0);
        // Rotation stays free, so AddRelativeForce pushes along the body's own axes, which turn as
        // the bubble spins.
        bubRigidbody2D.freezeRotation = false;

    }

    // Update is called once per frame
    void Update()
    {

        // Steering is blocked while the end canvas is active. GameOver, GameLose and GameWin all
        // show it and pause time.
        if (!menuControl.canvasEnd.activeSelf)
        {
            if (develop == true)
            {



                // The else-if chain lets only one key act per frame: right wins over left, and
                // left wins over up. Translate moves the transform directly, outside the physics
                // forces.
                if (Input.GetKey("right"))
                {
                    transform.Translate(speed * Time.deltaTime * 2, 0, 0);
                }
                else if (Input.GetKey("left"))
                {
                    transform.Translate((-speed) * Time.deltaTime * 2, 0, 0);
                }

                else if (Input.GetKey("up"))
                {
                    bubRigidbody2D.AddRelativeForce(new Vector2(0, (1 + extraSpeed)));

                }

                if (Input.GetMouseButtonDown(0))
                {
                    // The integer Random.Range excludes its upper bound, so ran is -1 or 0 and
                    // extraSpeed becomes -0.1 or +0.1.
                    ran = Random.Range(-1, 1);
                    if (ran == 0)
                    {
                        extraSpeed = 0.1f;
                    }
                    else
                    {
                        extraSpeed = -0.1f;
                    }
                    Vector2 touchPos = Input.mousePosition;
                    // Integer division applies here. For a 1920-pixel-tall screen the limit is 480
                    // * 3 = 1440, so clicks in the top quarter do nothing.
                    if (touchPos.y < (Screen.height / 4) * 3)
                    {
                        // A click on the left half pushes toward positive x and flashes the
                        // right-hand blow sprite.
                        if (touchPos.x < Screen.width / 2)
                        {
                            // The push is full while slow (magnitude up to 2.9) or while heading
                            // the other way, and only 0.4 otherwise. Example: at velocity (3, 0)
                            // the magnitude 3 exceeds 2.9 and normalized x is 1, so the push drops
                            // to 0.4.
                            if (bubRigidbody2D.velocity.magnitude <= 2.9f)
                            {
                                bubRigidbody2D.AddRelativeForce(new Vector2((1 + extraSpeed), 0));

                            }
                            else if (bubRigidbody2D.velocity.normalized.x <= 0)
                            {
                                bubRigidbody2D.AddRelativeForce(new Vector2(1 + extraSpeed, 0));
                            }
                            else {
                                bubRigidbody2D.AddRelativeForce(new Vector2(0.4f, 0));
                            }
                            spriteRendererR.color = new Color(1, 1, 1, 1);
                            // Wait uses scaled time, so if the game pauses within 0.2 s the sprite
                            // stays visible until time runs again.
                            StartCoroutine(Wait(0.2f, true));
                        }
                        else if (touchPos.x > Screen.width / 2)
                        {

                            // Mirror of the left-half case. It pushes toward negative x, and gives
                            // only the weaker -0.4 when already moving that way faster than 2.9.
                            if (bubRigidbody2D.velocity.magnitude <= 2.9f)
                            {
                                bubRigidbody2D.AddRelativeForce(new Vector2((-1 - extraSpeed), 0));

                            }
                            else if (bubRigidbody2D.velocity.normalized.x >= 0)
                            {
                                bubRigidbody2D.AddRelativeForce(new Vector2(-1 - extraSpeed, 0));
                            }
                            else {
                                bubRigidbody2D.AddRelativeForce(new Vector2(-0.4f, 0));
                            }
                            spriteRendererL.color = new Color(1, 1, 1, 1);
                            StartCoroutine(Wait(0.2f, false));
                        }
                    }
                }

            }
            else {

                // Acts on touch 0 only when the finger lifts. Here the right half pushes toward
                // positive x and the left half toward negative x, the reverse of the mouse
                // mapping, and no blow sprite is shown.
                Touch touchPos = Input.GetTouch(0);
                if (touchPos.phase == TouchPhase.Ended)
                {
                    if (touchPos.position.y < (Screen.height / 4) * 3)
                    {
                        if (touchPos.position.x > Screen.width / 2)
                        {
                            ran = Random.Range(-1, 1);

                            if (ran == 0)
                            {
                                extraSpeed = 0.1f;
                            }
                            else
                            {
                                extraSpeed = -0.1f;
                            }
                            // Same speed rule as the mouse branch: a full push under 2.9 or when
                            // moving against it, otherwise 0.4.
                            if (bubRigidbody2D.velocity.magnitude <= 2.9f)
                            {
                                bubRigidbody2D.AddRelativeForce(new Vector2((1 + extraSpeed), 0));

                            }
                            else if (bubRigidbody2D.velocity.normalized.x <= 0)
                            {
                                bubRigidbody2D.AddRelativeForce(new Vector2(1 + extraSpeed, 0));
                            }
                            else {
                                bubRigidbody2D.AddRelativeForce(new Vector2(0.4f, 0));
                            }

                        }
                        else if (touchPos.position.x < Screen.width / 2)
                        {
                            ran = Random.Range(-1, 1);
                            if (ran == 0)
                            {
                                extraSpeed = 0.1f;
                            }
                            else
                            {
                                extraSpeed = -0.1f;
                            }
                            if (bubRigidbody2D.velocity.magnitude <= 2.9f)
                            {
                                bubRigidbody2D.AddRelativeForce(new Vector2((-1 - extraSpeed), 0));
                            }
                            else if (bubRigidbody2D.velocity.normalized.x >= 0)
                            {
                                bubRigidbody2D.AddRelativeForce(new Vector2(-1 - extraSpeed, 0));
                            }
                            else {
                                bubRigidbody2D.AddRelativeForce(new Vector2(-0.4f, 0));
                            }
                        }
                    }
                }
            }
        }
    }



    void OnTriggerEnter2D(Collider2D other)
    {
        // The match is a substring test on the other object's name. Soap bars and candy leave the
        // bubble untouched.
        if (other.name.Contains("soap_bar") || other.name.Contains("candy"))
        {

        }
        else
        {
            // The count stops at zero. The decremented value stays in this field and is not
            // written back to PlayerPrefs here.
            if (bubLife > 0)
            {
                bubLife--;
            }
            // DestroyObject takes effect at the end of the frame, so the MenuControl calls below
            // still run. GameLose pauses and shows the end canvas, then the resume button is
            // disabled so the lost round cannot continue.
            DestroyObject(gameObject);
            menuControl.GameLose();
            menuControl.resumeButtonActive(false);
        }
    }


    /// <summary>
    /// Hides the blow sprite chosen by right after waitTime seconds.
    /// </summary>
    IEnumerator Wait(float waitTime, bool right)
    {
        yield return new WaitForSeconds(waitTime);
        if (right)
        {
            spriteRendererR.color = new Color(1, 1, 1, 0);
        }
        else
        {
            spriteRendererL.color = new Color(1, 1, 1, 0);
        }

    }

    /// <summary>
    /// Moves the bubble 2 units down and freezes the game for one real second. realtimeSinceStartup
    /// ignores timeScale, so the loop still advances while scaled time is stopped, and timeScale
    /// returns to 1 afterwards.
    /// </summary>
    IEnumerator PauseRevive(int p)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y - 2, 0);
        Time.timeScale = 0;
        float pauseEndTime = Time.realtimeSinceStartup + 1;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
        Time.timeScale = 1;
    }

}

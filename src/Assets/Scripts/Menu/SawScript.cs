/*
 * Spins a saw every frame in a direction picked at random, and moves its Rigidbody2D back and
 * forth between bounds chosen by the mode flags. Start sets the spin direction and the first
 * velocity, and for the vertical and diagonal modes records the starting height. Update reverses
 * the velocity once the position passes a bound. The flags are tested in the same order in both
 * methods, so only the first one set to true has any effect.
 */
using UnityEngine;

public class SawScript : MonoBehaviour
{
    bool randomBool;
    public bool moving;
    public bool movingY;
    public bool movingXY;
    public bool movingYX;
    private float movingYstatic;
    Vector3 move;
    // Use this for initialization
    void Start()
    {
        randomBool = randomBoolean();
        if (moving)
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        }
        else if (movingY)
        {
            // The vertical bounds are offsets from this starting height, so a saw placed anywhere
            // bounces around its own start.
            movingYstatic = transform.position.y;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 1);
        }
        else if (movingXY)
        {
            movingYstatic = transform.position.y;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 1);
        }
        else if (movingYX)
        {
            movingYstatic = transform.position.y;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (randomBool)
        {
            // Rotate by Vector3.back turns the saw one degree per frame about z, so its spin speed
            // depends on the frame rate.
            transform.Rotate(Vector3.back);
        }
        else
        {
            transform.Rotate(Vector3.forward);
        }
        if (moving)
        {
            // These are fixed world X bounds, not offsets from the start. At x = 2.15 the velocity
            // flips to (-1, 0); between -2.2 and 2.1 it is left unchanged.
            if (transform.position.x > 2.1f)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, 0);

            }
            else if (transform.position.x < -2.2f)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
            }
        }
        else if (movingY)
        {
            if (transform.position.y > movingYstatic + 2.1f)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);

            }
            else if (transform.position.y < movingYstatic - 2.2f)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 1);
            }
        }
        else if (movingXY)
        {
            // Only Y is checked. Both axes move at 1 unit per second, so the saw also covers about
            // 3.1 units in X before it turns back.
            if (transform.position.y > movingYstatic + 3.1f)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, -1);

            }
            else if (transform.position.y < movingYstatic)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 1);
            }
        }
        else if (movingYX)
        {
            if (transform.position.y > movingYstatic + 3.1f)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(1, -1);

            }
            else if (transform.position.y < movingYstatic)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, 1);
            }
        }

    }

    bool randomBoolean()
    {
        return Random.value < 0.5; //Random.value returns a random number between 0 and 1
        //true if it is less than 0.5,
        //so it has a 50% chance of returning true
    }
}

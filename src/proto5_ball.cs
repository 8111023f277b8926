/*
 * Keeps one ball in play. It destroys itself once it is fully off screen. The first time it leaves
 * the ring's box, it asks the controller for the next ball. It ends the game when it touches a
 * collider whose name differs from its colour name. The colour name is copied from the controller
 * in Start, so it is whichever name the most recent spawn stored.
 */
using UnityEngine;

public class proto5_ball : MonoBehaviour
{

    Vector2 screen;
    Vector2 box;
    public bool is_iam_in;
    public bool my_call;
    public string my_color_name;

    // Use this for initialization
    void Start()
    {
        my_call = true;
        is_iam_in = true;
        my_color_name = Proto5_Controller.instance.curr_ball_color_name;
        // The top-right screen corner in world units at depth 10; the off-screen tests use its
        // negation as the bottom-left corner, which holds when the camera is centred on the
        // origin.
        screen = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 10));

        if (GameManager.Instance.b_Debug)
        {
            Debug.Log("screen : " + screen);

        }
        // box becomes (ring position + extents) halved on each axis: a ring at the origin with
        // extents 3 by 3 gives a box of 1.5 by 1.5.
        box.x = Proto5_Controller.instance.ring.GetComponent<SpriteRenderer>().bounds.extents.x;
        box.y =
            Proto5_Controller.instance.ring.GetComponent<SpriteRenderer>().bounds.extents.y;
        box.x = Proto5_Controller.instance.ring.transform.position.x + box.x;
        box.y =
            Proto5_Controller.instance.ring.transform.position.y + box.y;
        box = box / 2;
    }

    // Update is called once per frame
    void Update()
    {

        // Destroy is deferred to the end of the frame, so the box checks below still run for a
        // ball removed here.
        if (transform.position.y - GetComponent<SpriteRenderer>().bounds.extents.y > screen.y)
        {
            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("outoff");

            }
            Destroy(gameObject);

        }
        else if (transform.position.y + GetComponent<SpriteRenderer>().bounds.extents.y < -screen.y)
        {
            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("outoff");

            }
            Destroy(gameObject);
        }
        else if (transform.position.x - GetComponent<SpriteRenderer>().bounds.extents.x > screen.x)
        {
            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("outoff");

            }
            Destroy(gameObject);
        }
        else if (transform.position.x + GetComponent<SpriteRenderer>().bounds.extents.x < -screen.x)
        {
            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("outoff");

            }
            Destroy(gameObject);
        }



        // The box is treated as symmetric about the origin, with -box as its lower-left corner,
        // and a ball is out once its sprite lies wholly past one edge.
        if (transform.position.y - GetComponent<SpriteRenderer>().bounds.extents.y > box.y)
        {

            is_iam_in = false;

            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("outbox");

            }
            call_instantiate();
        }
        else if (transform.position.y + GetComponent<SpriteRenderer>().bounds.extents.y < -box.y)
        {
            is_iam_in = false;

            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("outbox");

            }
            call_instantiate();
        }
        else if (transform.position.x - GetComponent<SpriteRenderer>().bounds.extents.x > box.x)
        {
            is_iam_in = false;

            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("outbox");

            }
            call_instantiate();
        }
        else if (transform.position.x + GetComponent<SpriteRenderer>().bounds.extents.x < -box.x)
        {
            is_iam_in = false;

            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("outbox");

            }
            call_instantiate();

        }


    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        // A collider whose object name matches this ball's own colour name counts as a hit; any
        // other name ends the game.
        if (_col.gameObject.name == my_color_name)
        {
            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("good");

            }
        }
        else
        {
            Destroy(gameObject);
            Proto5_Controller.instance.gameover();

            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("gameover");
            }
        }
    }

    public void call_instantiate()
    {
        // These box checks fire every frame while the ball is outside, and my_call limits each
        // ball to one spawn request.
        if (my_call)
        {
            Proto5_Controller.instance.instatiate_ball();
            my_call = false;
        }
    }
}

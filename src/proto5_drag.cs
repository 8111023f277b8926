/*
 * Turns the ring by how far the pointer has swept around the world origin since the press.
 * OnMouseDown1 records the press point and the ring's z angle. OnMouseDrag1 then sets the ring to
 * that angle plus the change in the pointer's Atan2 angle, so it must run after a press.
 */
using UnityEngine;

public class proto5_drag : MonoBehaviour
{

    public Vector2 first_point;
    public Vector3 curr_point;

    public float ring_initial_angle;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnMouseDown1()
    {

        first_point = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        ring_initial_angle = Proto5_Controller.instance.ring.transform.eulerAngles.z;
    }

    public void OnMouseDrag1()
    {
        curr_point = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));

        // Example: a press at (1, 0) gives 0 and a drag to (0, 1) gives 90, so the ring turns to
        // its start angle plus 90. Crossing the negative x axis shifts the difference by 360,
        // which leaves the orientation unchanged.
        float angle_a = Mathf.Atan2(first_point.y, first_point.x) * Mathf.Rad2Deg;
        float angle_b = Mathf.Atan2(curr_point.y, curr_point.x) * Mathf.Rad2Deg;

        if (angle_a <= angle_b)
        {
            Proto5_Controller.instance.ring.transform.eulerAngles = new Vector3(Proto5_Controller.instance.ring.transform.eulerAngles.x, Proto5_Controller.instance.ring.transform.eulerAngles.y, ring_initial_angle + (angle_b - angle_a));

        }
        else
        {
            Proto5_Controller.instance.ring.transform.eulerAngles = new Vector3(Proto5_Controller.instance.ring.transform.eulerAngles.x, Proto5_Controller.instance.ring.transform.eulerAngles.y, ring_initial_angle + (angle_b - angle_a));
        }
    }
}

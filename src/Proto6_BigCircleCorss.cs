/*
 * Rotates two crosses and a big circle by 1.25 degrees a frame: the left cross and the circle turn
 * one way, and the right cross turns the other way.
 */
using UnityEngine;

public class Proto6_BigCircleCorss : MonoBehaviour
{

    public Transform LeftCross;
    public Transform RightCross;
    public Transform BigCircle;
    // Use this for initialization
    void Start()
    {
        // Start overwrites any inspector values with these fixed child paths, so the hierarchy
        // must match them or GetChild throws.
        LeftCross = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;
        RightCross = transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).transform;
        BigCircle = transform.GetChild(1).transform;
    }

    // Update is called once per frame
    void Update()
    {
        LeftCross.eulerAngles = new Vector3(LeftCross.eulerAngles.x, LeftCross.eulerAngles.y, LeftCross.eulerAngles.z - 1.25f);
        RightCross.eulerAngles = new Vector3(RightCross.eulerAngles.x, RightCross.eulerAngles.y, RightCross.eulerAngles.z + 1.25f);
        BigCircle.eulerAngles = new Vector3(BigCircle.eulerAngles.x, BigCircle.eulerAngles.y, BigCircle.eulerAngles.z - 1.25f);
    }
}

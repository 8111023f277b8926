/*
 * Turns its first two children by 1.25 degrees every frame in opposite directions, so at 60 frames
 * per second each turns 75 degrees a second.
 */
using UnityEngine;

public class Proto6_CircleCross : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 first_angles = transform.GetChild(0).transform.eulerAngles;
        Vector3 second_angles = transform.GetChild(1).transform.eulerAngles;
     

        transform.GetChild(0).transform.eulerAngles = new Vector3(first_angles.x, first_angles.y, first_angles.z + 1.25f);
        transform.GetChild(1).transform.eulerAngles = new Vector3(second_angles.x, second_angles.y, second_angles.z - 1.25f);
       
    }
}

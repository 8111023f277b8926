/*
 * Spins the first three children of this object about z by 1.25 degrees every frame, all in the
 * same direction. The speed follows the frame rate, so 60 frames per second gives 75 degrees per
 * second. The object needs at least three children.
 */
using UnityEngine;

public class Proto6_3circles : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
        Vector3 first_angles = transform.GetChild(0).transform.eulerAngles;
        Vector3 second_angles = transform.GetChild(1).transform.eulerAngles;
        Vector3 third_angles = transform.GetChild(2).transform.eulerAngles;

        transform.GetChild(0).transform.eulerAngles = new Vector3(first_angles.x, first_angles.y, first_angles.z + 1.25f);
        transform.GetChild(1).transform.eulerAngles = new Vector3(second_angles.x, second_angles.y, second_angles.z + 1.25f);
        transform.GetChild(2).transform.eulerAngles = new Vector3(third_angles.x, third_angles.y, third_angles.z + 1.25f);

    }
}

using UnityEngine;

public class Proto6_rcircelRotation : MonoBehaviour
{
		bool is_clockwise = false;
		float speed;

		// Start is called before the first frame update
		void Start ()
		{
				// Random.Range with ints excludes the upper bound, so this is a coin flip between
				// 0 and 1.
				if (Random.Range (0, 2) == 0)
						is_clockwise = true;
				else
						is_clockwise = false;
				// Degrees added per frame, picked once per ring.
				speed = UnityEngine.Random.Range (0.8f, 1.3f);
		}

		// Update is called once per frame
		void Update ()
		{
				// Clockwise adds to z, so direction is fixed for the ring's lifetime.
				if (is_clockwise) {
						transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + speed);
				} else {
						transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - speed);
				}						
		}
}

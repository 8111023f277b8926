using UnityEngine;

/// <summary>
/// Spins the first two children in opposite directions by one degree per frame, so the speed
/// depends on frame rate.
/// </summary>
public class Proto6_insidecircle1 : MonoBehaviour
{
		// Start is called before the first frame update
		void Start ()
		{
		
		}

		// Update is called once per frame
		void Update ()
		{		
				Vector3 outer = transform.GetChild (0).transform.eulerAngles;
				Vector3 inner = transform.GetChild (1).transform.eulerAngles;
				transform.GetChild (0).transform.eulerAngles = new Vector3 (outer.x, outer.y, outer.z - 1.0f);
				transform.GetChild (1).transform.eulerAngles = new Vector3 (inner.x, inner.y, inner.z + 1.0f);
		}
}

using UnityEngine;

/// <summary>
/// Turns both children the same way at 1.25 degrees per frame.
/// </summary>
public class Proto6_UpDown : MonoBehaviour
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
				transform.GetChild (0).transform.eulerAngles = new Vector3 (outer.x, outer.y, outer.z + 1.25f);
				transform.GetChild (1).transform.eulerAngles = new Vector3 (inner.x, inner.y, inner.z + 1.25f);
		}
}

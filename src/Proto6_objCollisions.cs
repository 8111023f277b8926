using UnityEngine;

/// <summary>
/// Has no behaviour; both lifecycle methods are empty.
/// </summary>
public class Proto6_objCollisions : MonoBehaviour
{
		// Start is called before the first frame update
		void Start ()
		{
		
		}

		// Update is called once per frame
		void Update ()
		{
		
		}
}

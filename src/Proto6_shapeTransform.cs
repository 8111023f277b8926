using UnityEngine;

public class Proto6_shapeTransform : MonoBehaviour
{
		public int what = 0;
		public bool isTouched = false;
		// Start is called before the first frame update
		void Start ()
		{
		
		}

		// Update is called once per frame
		void Update ()
		{
		
		}

		/// <summary>
		/// The isTouched flag makes the controller transform this object only on the first trigger
		/// contact.
		/// </summary>
		void OnTriggerEnter2D (Collider2D col)
		{
				if (!isTouched) {
						isTouched = true;
						Proto6_Controller._instance.changeObject (gameObject);
				}
		}
}

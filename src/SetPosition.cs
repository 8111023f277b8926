/*
 * In game mode 3, Awake moves the children of each ColorParent child to the screen edges. The
 * first half go 0.7 world units inside the right edge and the rest the same distance inside the
 * left, keeping their y and z.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour
{
	/// <summary>
	/// The cam size.
	/// </summary>
	Vector2 CamSize;

	/// <summary>
	/// The side bar.
	/// </summary>
	public Transform SideBar;
	public Transform ColorParent;

	void Awake()
	{
		// World point of the screen's top-right corner; its x serves as the right edge and its
		// negation as the left.
		this.CamSize = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));

        if (GameManager.Instance.GAME_MODE == 2)
        {
        }
        else if (GameManager.Instance.GAME_MODE == 3)
        {
            for (int i = 0; i < ColorParent.childCount; i++)
            {
                for (int j = 0; j < ColorParent.GetChild(i).childCount; j++)
                {
                    // Integer division: with 5 children, indices 0 and 1 go right and 2 to 4 go
                    // left.
                    if (j < ColorParent.GetChild(i).childCount / 2)
                    {
                        ColorParent.GetChild(i).GetChild(j).transform.position = new Vector3(CamSize.x - 0.7f, ColorParent.GetChild(i).GetChild(j).transform.position.y, ColorParent.GetChild(i).GetChild(j).transform.position.z);
                    }
                    else
                    {
                        ColorParent.GetChild(i).GetChild(j).transform.position = new Vector3(-CamSize.x + 0.7f, ColorParent.GetChild(i).GetChild(j).transform.position.y, ColorParent.GetChild(i).GetChild(j).transform.position.z);
                    }
                }

            }
        }

        if (GameManager.Instance.b_Debug)
            Debug.Log("CamSize  :  " + CamSize);
	}

}

/*
 * On tall screens, whose aspect ratio equals (18,37) or (1,2), Start rearranges objects once, with
 * the layout chosen by the active scene's name. Proto1 shrinks and re-spaces five children of the
 * first Proto_List entry. Proto2 splits the children of five entries into a right and a left
 * column. Proto4 lowers this object itself. The Proto1 and Proto2 moves set only x and keep each
 * child's current y, while Proto4 sets only y; other scenes and other ratios keep the layout
 * placed in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorParentScript : MonoBehaviour {
	/// <summary>
	/// Scenes Proto1 and Proto2 index this list and its children directly, so Proto1 needs one
	/// entry with at least five children and Proto2 needs five entries with enough children, or
	/// Start throws on an out-of-range index.
	/// </summary>
	public List<GameObject> Proto_List =new List<GameObject>();
	// Use this for initialization
	void Start () {
		// The check runs only once in Start, so a layout applied here is not redone if the ratio
		// changes later.
		if(AspectRatio.GetAspectRatio()==new Vector2(18,37) || AspectRatio.GetAspectRatio()==new Vector2(1,2)){
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Proto1"){
				// The first five children are scaled to 0.9 on x and y.
				for (int i = 0; i < 5; i++) {
					Proto_List [0].transform.GetChild (i).transform .localScale= new Vector2 (0.9f, 0.9f);
				}
				// The five children are spaced 1.15 apart around x = 0: child 0 at the centre, 1
				// and 2 at -1.15 and 1.15, and 3 and 4 at -2.3 and 2.3, so odd indices go left and
				// even ones right.
				Proto_List[0].transform.GetChild (0).transform.position= new Vector2(0f,Proto_List[0].transform.GetChild (0).transform.position.y);
				Proto_List[0].transform.GetChild (1).transform.position= new Vector2(-1.15f,Proto_List[0].transform.GetChild (1).transform.position.y);
				Proto_List[0].transform.GetChild (2).transform.position= new Vector2(1.15f,Proto_List[0].transform.GetChild (2).transform.position.y);
				Proto_List[0].transform.GetChild (3).transform.position= new Vector2(-2.3f,Proto_List[0].transform.GetChild (3).transform.position.y);
				Proto_List[0].transform.GetChild (4).transform.position= new Vector2(2.3f,Proto_List[0].transform.GetChild (4).transform.position.y);
			}
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Proto2"){
				// Entry k uses 2(k+1) children here: the first k+1 go to x = 2.1 and the rest to x
				// = -2.1. For example, entry 2 puts children 0–2 on the right and 3–5 on the left,
				// and entry 4 splits ten children five and five.
				Proto_List[0].transform.GetChild (0).transform.position= new Vector2(2.1f,Proto_List[0].transform.GetChild (0).transform.position.y);
				Proto_List[0].transform.GetChild (1).transform.position= new Vector2(-2.1f,Proto_List[0].transform.GetChild (1).transform.position.y);

				Proto_List[1].transform.GetChild (0).transform.position= new Vector2(2.1f,Proto_List[1].transform.GetChild (0).transform.position.y);
				Proto_List[1].transform.GetChild (1).transform.position= new Vector2(2.1f,Proto_List[1].transform.GetChild (1).transform.position.y);
				Proto_List[1].transform.GetChild (2).transform.position= new Vector2(-2.1f,Proto_List[1].transform.GetChild (2).transform.position.y);
				Proto_List[1].transform.GetChild (3).transform.position= new Vector2(-2.1f,Proto_List[1].transform.GetChild (3).transform.position.y);

				Proto_List[2].transform.GetChild (0).transform.position= new Vector2(2.1f,Proto_List[2].transform.GetChild (0).transform.position.y);
				Proto_List[2].transform.GetChild (1).transform.position= new Vector2(2.1f,Proto_List[2].transform.GetChild (1).transform.position.y);
				Proto_List[2].transform.GetChild (2).transform.position= new Vector2(2.1f,Proto_List[2].transform.GetChild (2).transform.position.y);
				Proto_List[2].transform.GetChild (3).transform.position= new Vector2(-2.1f,Proto_List[2].transform.GetChild (3).transform.position.y);
				Proto_List[2].transform.GetChild (4).transform.position= new Vector2(-2.1f,Proto_List[2].transform.GetChild (4).transform.position.y);
				Proto_List[2].transform.GetChild (5).transform.position= new Vector2(-2.1f,Proto_List[2].transform.GetChild (5).transform.position.y);

				Proto_List[3].transform.GetChild (0).transform.position= new Vector2(2.1f,Proto_List[3].transform.GetChild (0).transform.position.y);
				Proto_List[3].transform.GetChild (1).transform.position= new Vector2(2.1f,Proto_List[3].transform.GetChild (1).transform.position.y);
				Proto_List[3].transform.GetChild (2).transform.position= new Vector2(2.1f,Proto_List[3].transform.GetChild (2).transform.position.y);
				Proto_List[3].transform.GetChild (3).transform.position= new Vector2(2.1f,Proto_List[3].transform.GetChild (3).transform.position.y);

				Proto_List[3].transform.GetChild (4).transform.position= new Vector2(-2.1f,Proto_List[3].transform.GetChild (4).transform.position.y);
				Proto_List[3].transform.GetChild (5).transform.position= new Vector2(-2.1f,Proto_List[3].transform.GetChild (5).transform.position.y);
				Proto_List[3].transform.GetChild (6).transform.position= new Vector2(-2.1f,Proto_List[3].transform.GetChild (6).transform.position.y);
				Proto_List[3].transform.GetChild (7).transform.position= new Vector2(-2.1f,Proto_List[3].transform.GetChild (7).transform.position.y);

				Proto_List[4].transform.GetChild (0).transform.position= new Vector2(2.1f,Proto_List[4].transform.GetChild (0).transform.position.y);
				Proto_List[4].transform.GetChild (1).transform.position= new Vector2(2.1f,Proto_List[4].transform.GetChild (1).transform.position.y);
				Proto_List[4].transform.GetChild (2).transform.position= new Vector2(2.1f,Proto_List[4].transform.GetChild (2).transform.position.y);

				Proto_List[4].transform.GetChild (3).transform.position= new Vector2(2.1f,Proto_List[4].transform.GetChild (3).transform.position.y);
				Proto_List[4].transform.GetChild (4).transform.position= new Vector2(2.1f,Proto_List[4].transform.GetChild (4).transform.position.y);
				Proto_List[4].transform.GetChild (5).transform.position= new Vector2(-2.1f,Proto_List[4].transform.GetChild (5).transform.position.y);

				Proto_List[4].transform.GetChild (6).transform.position= new Vector2(-2.1f,Proto_List[4].transform.GetChild (6).transform.position.y);
				Proto_List[4].transform.GetChild (7).transform.position= new Vector2(-2.1f,Proto_List[4].transform.GetChild (7).transform.position.y);
				Proto_List[4].transform.GetChild (8).transform.position= new Vector2(-2.1f,Proto_List[4].transform.GetChild (8).transform.position.y);
				Proto_List[4].transform.GetChild (9).transform.position= new Vector2(-2.1f,Proto_List[4].transform.GetChild (9).transform.position.y);


			}

			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Proto4"){
				// Only y changes, to -3, and it is this object that moves rather than a Proto_List
				// entry.
				this.transform.position= new Vector2(this.transform.position.x,-3);
			}
		}
	}
	
}

/*
 * Runs per frame on an obstacle that can sway sideways, reports its height relative to a target
 * band, and removes itself once it falls far below the camera. When score exceeds 20 and a coin
 * flip allows it, it moves between x -0.5 and 0.5. Trigger contacts either add score or end the
 * game, each at most once per object.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Proto6_static : MonoBehaviour
{
	private bool
		collided_once_for_gameover,
		collided_once_for_create;
	public int indicate;
	public float ObjPos;
	public int prev_index;
	public List<Sprite> faces;
	public int temp;
	public Vector2 ChildPos;
	int rand_movement;


	public List<Sprite> face_list;
	public bool
		is_going_left,
		is_going_right;
	// Start is called before the first frame update
	void Start ()
	{
		// Coin flip drawn once per object; only a result of 1 lets the sway run later.
		rand_movement = Random.Range (0, 2);
		is_going_left = true;
		is_going_right = false;
		temp = Random.Range (0, face_list.Count);
	}

	// Update is called once per frame

	void Update ()
	{
		if (prev_index == 0 || prev_index == 1 || prev_index == 5 || prev_index == 6 || prev_index == 7) {
			if (DecryptionScript.DecryptionToInt (Proto6_Controller._instance.GAME_SCORE) > 20 && rand_movement == 1) {
				if (is_going_left) {
					// Moves 0.01 per frame, so crossing from 0.5 to -0.5 takes about 100 frames
					// before the direction flips.
					if (transform.position.x > -0.5f) {
						transform.position = new Vector3 (transform.position.x - 0.01f, transform.position.y, transform.position.z);
					} else if (transform.position.x < -0.5f) {
						is_going_left = false;
						is_going_right = true;
					}
				}
				if (is_going_right) {
					if (transform.position.x < 0.5f) {
						transform.position = new Vector3 (transform.position.x + 0.01f, transform.position.y, transform.position.z);
					} else if (transform.position.x > 0.5f) {
						is_going_left = true;
						is_going_right = false;
					}
				}
			}
		}
		// Only refreshed while the player exists and has a child.
		if (Proto6_Controller._instance.player != null && Proto6_Controller._instance.player.transform.childCount > 0) {
			// Band is ObjPos ± currSizeObj; with ObjPos 3 and size 0.5, y 3.7 gives 1 and y 2.4
			// gives -1.
			if (transform.position.y > ObjPos + Proto6_Controller._instance.currSizeObj)
				indicate = 1;
			else if (transform.position.y < ObjPos - Proto6_Controller._instance.currSizeObj)
				indicate = -1;
			else if (transform.position.y < ObjPos + Proto6_Controller._instance.currSizeObj && transform.position.y > ObjPos - Proto6_Controller._instance.currSizeObj)
				indicate = 0;
		}

		if (transform.position.y < Camera.main.transform.position.y - 20) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		// A same-tag contact scores, and any other contact ends the game.
		if (col.tag == gameObject.tag) {
			if (!collided_once_for_create) {
				collided_once_for_create = true;
				Proto6_Controller._instance.UpdateScore ();
			}
		} else if (!collided_once_for_gameover) {
			collided_once_for_gameover = true;
			Proto6_Controller._instance.do_gameover (gameObject);
		}
	}
}

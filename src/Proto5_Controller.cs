/*
 * Spawns and tracks this mode's coloured balls, and ends the game. Start puts the first ball at
 * the origin with colour index 2, and the first left click pushes it upward. Later balls come from
 * instatiate_ball, which a ball calls when it leaves the ring's box. Each spawn stores its colour
 * name in curr_ball_color_name, and the new ball reads that name in its own Start.
 */
using UnityEngine;
using System.Collections.Generic; //for generic collections

public class Proto5_Controller : MonoBehaviour
{
    public static Proto5_Controller instance = null;

    public GameObject cir_prefab;

    /// <summary>
    /// Parallel to color_names: the same index gives a colour and its name, so color_names needs at
    /// least as many entries as this list.
    /// </summary>
    public List<Color> color_List;
    public List<string> color_names;

    public string curr_ball_color_name;

    public GameObject ring;

    GameObject temp;
    public GameObject gameover_panel;

    public List<GameObject> curr_liveBalls;
    public bool first_time;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        first_time = true;

        temp = Instantiate(cir_prefab, Vector3.zero, Quaternion.identity);
        int color_index = 2;
        temp.GetComponent<SpriteRenderer>().color = color_List[color_index];
        curr_ball_color_name = color_names[color_index];

        curr_liveBalls.Add(temp);
    }


    // Update is called once per frame
    void Update()
    {

        if (first_time)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                temp.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 75);
                first_time = false;
            }
        }

    }

    public void instatiate_ball()
    {
        temp = Instantiate(cir_prefab, Vector3.zero, Quaternion.identity);
        int color_index = Random.Range(0, color_List.Count);
        temp.GetComponent<SpriteRenderer>().color = color_List[color_index];
        curr_ball_color_name = color_names[color_index];

        // Integer Random.Range gives 0 to 359 degrees, and pushing along the rotated up vector
        // launches the ball in that random direction.
        temp.transform.eulerAngles = new Vector3(temp.transform.eulerAngles.x, temp.transform.eulerAngles.y, Random.Range(0, 360));

        temp.GetComponent<Rigidbody2D>().AddForce(temp.transform.up * 75);
        curr_liveBalls.Add(temp);

    }

    public void gameover()
    {
        gameover_panel.gameObject.SetActive(true);
        player_mode5.Instance.is_gameover = true;
    }

}

/*
 * On start, hides the four- and six-ball root objects, leaving the two-ball root in whatever state
 * the scene gave it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Proto100 : MonoBehaviour
{
    public GameObject root_2_balls;
    public GameObject root_4_balls;
    public GameObject root_6_balls;

    public List<Color> color_list;


    void Start()
    {
        root_4_balls.SetActive(false);
        root_6_balls.SetActive(false);
    }


    void Update()
    {
        
    }
}

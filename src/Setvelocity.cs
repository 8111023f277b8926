/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Setvelocity : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }
}

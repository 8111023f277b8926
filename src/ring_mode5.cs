/*
 * Spins its object about z by 0.5 degrees each frame, so speed follows frame rate; it halts while
 * the tutorial panel shows, after game over, or when paused.
 */
using UnityEngine;

public class ring_mode5 : MonoBehaviour
{
    public bool is_paused;
    public static ring_mode5 Instance;

    void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        if (player_mode5.Instance.panel_Tutorial.activeSelf)
        {
            return;
        }
        if (!player_mode5.Instance.is_gameover && !this.is_paused)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 0.5f);
        }
    }
}

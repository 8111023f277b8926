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
            // Turns 0.5 degrees per frame, so speed follows frame rate; it stops during the
            // tutorial, after game over, or while paused.
            base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x, base.transform.eulerAngles.y, base.transform.eulerAngles.z + 0.5f);
        }
    }
}

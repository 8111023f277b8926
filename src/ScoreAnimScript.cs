/*
 * Deactivates its own GameObject when OnComplete is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreAnimScript : MonoBehaviour
{

    public void OnComplete()
    {
        transform.gameObject.SetActive(false);
    }
}

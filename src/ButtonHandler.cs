/*
 * Stores the last awakened instance in a static field; OnOpenInternet grows the no-internet panel
 * to full size, overshooting slightly.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonHandler : MonoBehaviour
{
    public static ButtonHandler _instance = null;

    public GameObject panel_NoInternet;

    void Awake()
    {
        _instance = this;
    }

    public void OnOpenInternet()
    {
        panel_NoInternet.transform.DOScale(Vector3.one, .3f).SetEase(Ease.OutBack);
    }
}

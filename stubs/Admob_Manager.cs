// Stand-in for the ad service's manager (Admob_Manager): no ad is shown here. The rewarded video
// counts as watched to its end and hands out its reward at once.
using UnityEngine;

public class Admob_Manager : MonoBehaviour
{
    public static Admob_Manager _instance = null;

    void Awake()
    {
        _instance = this;
    }

    // No banner is shown here, so there is nothing to hide.
    public void removeBanner()
    {
    }

    // As the ad's reward callback would.
    public void ShowRewardBasedVideo()
    {
        ReviveScript.Instance.OnVideoComplete();
    }
}

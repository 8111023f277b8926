/*
 * Drives endless back-and-forth slides with DOTween, where each tween's completion callback starts
 * the opposite tween. In bar mode, child 0 slides between local x 0 and 3.05 and child 1 slides
 * between 0 and -3.05. Each leg takes 3 seconds at linear ease with local z 10. In strip mode, the
 * object itself swings between x -2.96 and 2.96.
 */
using UnityEngine;
using DG.Tweening;
public class Proto6_bars_movers : MonoBehaviour
{

    public bool is_bar;
    public bool is_strip;
    public bool strip_moveLeft;
    public bool strip_moveRight;

    // Use this for initialization
    void Start()
    {
        // is_bar wins if both flags are set, and with neither flag set nothing moves.
        if (is_bar)
        { 

            // Both bar cycles begin with the leg toward local x 0.
            moveLeftRight();
            moveRightLeft();
        }
        else if (is_strip)
        {
            // strip_moveRight is not read: any strip without strip_moveLeft starts moving right.
            if (strip_moveLeft)
            {
                StripMOveLeft();
            }
            else
            {
                StripMoveRight();
            }

        }



    }

    // Update is called once per frame
    void Update()
    {

    }


    void moveLeftLeft()
    {

        transform.GetChild(1).DOLocalMove(new Vector3(-(3.05f), 0, 10), 3).SetEase(Ease.Linear).OnComplete(moveLeftRight);
    }
    void moveLeftRight()
    {

        transform.GetChild(1).DOLocalMove(new Vector3(0, 0, 10), 3).SetEase(Ease.Linear).OnComplete(moveLeftLeft);
    }

    void moveRightRight()
    {

        transform.GetChild(0).DOLocalMove(new Vector3(3.05f, 0, 10), 3).SetEase(Ease.Linear).OnComplete(moveRightLeft);
    }
    void moveRightLeft()
    {

        transform.GetChild(0).DOLocalMove(new Vector3(0, 0, 10), 3).SetEase(Ease.Linear).OnComplete(moveRightRight);
    }

    void StripMOveLeft()
    {

        transform.DOLocalMove(new Vector3(-(2.96f), 0, 0), 3).SetEase(Ease.Linear).OnComplete(StripMoveRight);
    }
    void StripMoveRight()
    {

        transform.DOLocalMove(new Vector3(2.96f, 0, 0), 3).SetEase(Ease.Linear).OnComplete(StripMOveLeft);
    }


}

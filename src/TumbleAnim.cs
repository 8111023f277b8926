/*
 * Loops a UI image through one of three DOTween bounce cycles chosen in Start: tumble, balance, or
 * the default. Each cycle is a pair of methods whose tweens pass control to each other through
 * OnComplete callbacks, so the bounce repeats indefinitely. Every upward move advances index
 * through color_list, wrapping to 0, and the following downward move applies that colour to this
 * image. Tumble also tints the parent image, and balance swaps the parent's sprite from
 * balanceSpriteList.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class TumbleAnim : MonoBehaviour
{

    /// <summary>
    /// The color_list.
    /// </summary>
    public List<Color> color_list;

    /// <summary>
    /// The index.
    /// </summary>
    public int index;

    /// <summary>
    /// The is_tumble.
    /// </summary>
    public bool is_tumble;

    /// <summary>
    /// The is_balance.
    /// </summary>
    public bool is_balance;

    /// <summary>
    /// The is_complex.
    /// </summary>
    public bool is_complex;

    /// <summary>
    /// The balance sprite list.
    /// </summary>
    public List<Sprite> balanceSpriteList;

    void Start()
    {
        // Resetting here overrides any inspector value, so each cycle starts at the first colour;
        // color_list must not be empty.
        index = 0;

        if (is_tumble)
        {
            GetComponent<Image>().color = color_list[index];
            transform.parent.GetComponent<Image>().color = color_list[index];
            transform.localPosition = new Vector2(0f, 100f);
            // Starts 100 units up and falls to 0 in half a second with an accelerating ease, then
            // moveUP takes over.
            transform.DOLocalMove(new Vector3(0f, 0f, transform.localPosition.z), .5f).SetEase(Ease.InExpo).OnComplete(moveUP);
        }
        else if (is_balance)
        {
            // Balance and default modes start after .25 s and .45 s through string-named Invoke,
            // so renaming start_balace or start_com stops them starting.
            Invoke("start_balace", .25f);
        }
        else
        {
            GetComponent<Image>().color = color_list[index];
            Invoke("start_com", .45f);
        }

    }

    void start_com()
    {
        transform.localPosition = new Vector2(0f, 50f);
        transform.DOLocalMove(new Vector3(0f, -25f, transform.localPosition.z), .5f).SetEase(Ease.InExpo).OnComplete(moveUPCom);
    }

    void start_balace()
    {
        GetComponent<Image>().color = color_list[index];
        transform.parent.GetComponent<Image>().sprite = balanceSpriteList[index];
        transform.localPosition = new Vector2(0f, 61f);
        transform.DOLocalMove(new Vector3(0f, 0f, transform.localPosition.z), .5f).SetEase(Ease.InExpo).OnComplete(moveUPBalance);
    }

    void moveUP()
    {
        // Wraps the index: with 4 colours it runs 0,1,2,3,0, so each bounce shows the next colour.
        if (index == color_list.Count - 1)
        {
            index = 0;
        }
        else
        {
            index++;
        }
        // The parent takes the new colour as the upward tween starts; this image follows only when
        // MOveDown begins.
        transform.parent.GetComponent<Image>().color = color_list[index];
        transform.DOLocalMove(new Vector3(0f, 100f, transform.localPosition.z), .5f).SetEase(Ease.OutExpo).OnComplete(MOveDown);
    }

    void moveUPBalance()
    {
        if (index == color_list.Count - 1)
        {
            index = 0;
        }
        else
        {
            index++;
        }
        // Indexed by the colour index, so balanceSpriteList needs at least color_list.Count
        // entries.
        transform.parent.GetComponent<Image>().sprite = balanceSpriteList[index];
        transform.DOLocalMove(new Vector3(0f, 61f, transform.localPosition.z), .5f).SetEase(Ease.OutExpo).OnComplete(MOveDownBalance);
    }

    void MOveDown()
    {
        GetComponent<Image>().color = color_list[index];
        transform.DOLocalMove(new Vector3(0f, 0f, transform.localPosition.z), .5f).SetEase(Ease.InExpo).OnComplete(moveUP);
    }

    void MOveDownBalance()
    {
        GetComponent<Image>().color = color_list[index];
        transform.DOLocalMove(new Vector3(0f, 0f, transform.localPosition.z), .5f).SetEase(Ease.InExpo).OnComplete(moveUPBalance);
    }

    /// <summary>
    /// moves up.
    /// </summary>
    void moveUPCom()
    {
        if (index == color_list.Count - 1)
        {
            index = 0;
        }
        else
        {
            index++;
        }
        // The default cycle bounces between -25 and 25, and only this image changes colour.
        transform.DOLocalMove(new Vector3(0f, 25f, transform.localPosition.z), .5f).SetEase(Ease.OutExpo).OnComplete(MOveDownCom);
    }

    /// <summary>
    /// move down.
    /// </summary>
    void MOveDownCom()
    {
        GetComponent<Image>().color = color_list[index];
        transform.DOLocalMove(new Vector3(0f, -25f, transform.localPosition.z), .5f).SetEase(Ease.InExpo).OnComplete(moveUPCom);
    }

    void Update()
    {

    }
}

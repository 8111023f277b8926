/*
 * Holds the mode's tutorial panel, game-over flag, colour list and store labels; Awake stores the
 * latest instance in the static Instance field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class player_mode5 : MonoBehaviour
{
    public static player_mode5 Instance = null;

    public GameObject panel_Tutorial;
    public bool is_gameover;
    public List<Color> color_list;

    public Text txt_BuyCoins1;
    public Text txt_BuyCoins2;
    public Text txt_BuyCoins3;
    public Text txt_BuyCoins4;
    public Text txt_BuyCoins5;
    public Text txt_NoAds6;
    public Text txt_PlayerCoins;

    void Awake()
    {
        Instance = this;
    }
}

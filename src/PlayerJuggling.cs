/*
 * Holds store price and coin labels; Awake stores the latest instance in the static _instance
 * field.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerJuggling : MonoBehaviour
{
    public static PlayerJuggling _instance = null;

    public Text txt_BuyCoins1;
    public Text txt_BuyCoins2;
    public Text txt_BuyCoins3;
    public Text txt_BuyCoins4;
    public Text txt_BuyCoins5;
    public Text txt_NoAds6;
    public Text txt_PlayerCoins;

    void Awake()
    {
        _instance = this;
    }
}

using UnityEngine;
using UnityEngine.UI;

public class Proto6_Controller : MonoBehaviour
{
    public static Proto6_Controller _instance = null;

    // The score, kept encrypted as the saved coins are.
    public string GAME_SCORE;

    public GameObject player;
    public float currSizeObj;
    public GameObject gameover_panel;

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

    public void UpdateScore()
    {
        GAME_SCORE = EncryptionScript.EncryptionInt64(DecryptionScript.DecryptionToLong(GAME_SCORE) + 1);
    }

    public void do_gameover(GameObject obstacle)
    {
        gameover_panel.SetActive(true);
    }

    /// <summary>
    /// The player's child that the touched object's "what" names becomes its only active child.
    /// </summary>
    public void changeObject(GameObject shape)
    {
        int what = shape.GetComponent<Proto6_shapeTransform>().what;
        for (int i = 0; i < player.transform.childCount; i++)
        {
            player.transform.GetChild(i).gameObject.SetActive(i == what);
        }
    }
}

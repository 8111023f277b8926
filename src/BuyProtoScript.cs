/*
 * Stores the last awakened instance in a static field, giving access to its price label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyProtoScript : MonoBehaviour
{
    public static BuyProtoScript _instance = null;

    public Text txt_BuyMoney;
    public GameObject panel_BuyProto6;

    void Awake()
    {
        _instance = this;
    }
}

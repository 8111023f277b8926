using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance = null;

    public bool b_Debug;
    public int GAME_MODE;

    // Filled by Purchaser with the store's price texts once it is initialised.
    public List<string> price_List;
    public bool b_IAP_Init_Done;

    void Awake()
    {
        Instance = this;
    }

    public bool IsInternetAvailable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}

/*
 * Drives a revive screen where the player continues by paying coins or by watching a rewarded
 * video; a successful payment or a completed video reloads the current scene. The coin total lives
 * in PlayerPrefs as an encrypted string under TOTALCOINS, read through DecryptionScript and
 * written through EncryptionScript. The price is twice the stored COINS_REVIVE value, and each
 * coin revive doubles that value. A VIDEO_REVIVE flag, once set, greys out the video button on
 * later Starts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class ReviveScript : MonoBehaviour
{
    public static ReviveScript Instance = null;

    public Text Coins;

    public GameObject btn_CoinRevive;

    public GameObject btn_VideoRevive;
    public GameObject IAP_Panel;
    public GameObject botton_Button_Popup;
    public GameObject revive_Window;

    int temp;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

        // Exact Vector2 equality, so only these three ratios shrink the window and bottom popup,
        // and every other ratio keeps full scale.
        if (AspectRatio.GetAspectRatio() == new Vector2(3, 4) || AspectRatio.GetAspectRatio() == new Vector2(5, 8) || AspectRatio.GetAspectRatio() == new Vector2(2, 3))
        {//for tab
            revive_Window.transform.GetComponent<RectTransform>().localScale = new Vector2(.6f, .6f);
            botton_Button_Popup.transform.GetComponent<RectTransform>().localScale = new Vector2(.8f, .8f);

        }
           
        // Shows the price, e.g. COINS_REVIVE 50 displays 100; an unset key reads 0 and shows 0.
        btn_CoinRevive.transform.GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("COINS_REVIVE") * 2).ToString();

        if (PlayerPrefs.GetInt("VIDEO_REVIVE") == 1)
        {
            btn_VideoRevive.transform.GetComponent<Button>().interactable = false;
            btn_VideoRevive.transform.GetChild(0).GetComponent<Text>().color = new Color(1f, 1f, 1f, .5f);
            btn_VideoRevive.transform.GetChild(1).GetComponent<Image>().color = new Color(1f,1f,1f, .5f);
        }

    }

    public void OnReviveComplet()
    {
        if (GameManager.Instance.b_Debug)
            Debug.Log("clicked OnReviveComplet  :  " + PlayerPrefs.GetInt("COINS_REVIVE"));

        // With TOTALCOINS 300 and COINS_REVIVE 50: 300 >= 100, so the total becomes 200,
        // COINS_REVIVE becomes 100 (next price 200), and the scene reloads.
        if (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS")) >= (PlayerPrefs.GetInt("COINS_REVIVE") * 2))
        {
            PlayerPrefs.SetString("TOTALCOINS", EncryptionScript.EncryptionInt64((DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS")) - (PlayerPrefs.GetInt("COINS_REVIVE") * 2))));

            PlayerPrefs.SetInt("COINS_REVIVE", (PlayerPrefs.GetInt("COINS_REVIVE") * 2));

            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else if (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS")) < (PlayerPrefs.GetInt("COINS_REVIVE") * 2))
        {
            Admob_Manager._instance.removeBanner();
            IAP_Panel.transform.DOScale(Vector3.one, .3f).SetEase(Ease.OutBack);
        }
    }

    public void OnVideoComplete()
    {
        // Marks the video revive as used, so Start disables the video button after the reload.
        PlayerPrefs.SetInt("VIDEO_REVIVE", 1);

        PlayerPrefs.SetString("TOTALCOINS", EncryptionScript.EncryptionInt64((DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))) - 100));

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnClickBackIAP()
    {
        IAP_Panel.transform.DOScale(Vector3.zero, .3f).SetEase(Ease.InBack);
    }

    public void OnClickRewarded()
    {
        if (GameManager.Instance.IsInternetAvailable())
        {
            Admob_Manager._instance.ShowRewardBasedVideo();
            btn_VideoRevive.transform.GetComponent<Button>().interactable = false;
            // The one-second re-enable is looked up by the string name, so renaming
            // InvokeTurnBtnOn silently breaks it.
            Invoke("InvokeTurnBtnOn", 1f);
        }
        else
            ButtonHandler._instance.OnOpenInternet();
    }

    void InvokeTurnBtnOn()
    {
        btn_VideoRevive.transform.GetComponent<Button>().interactable = true;

        
    }


    void Update()
    {
        

        // Decrypts and repaints the total every frame, so coin changes show without an explicit
        // refresh.
        Coins.text = DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS")).ToString();
    }
}

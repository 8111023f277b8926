/*
 * Lays out and animates a tutorial overlay. Start scales and positions the panel and text by scene
 * name, and public handlers flip an animated hand between mirrored x positions and replay its
 * Animator states. The OnClickSkip handlers each toggle one PlayerPrefs flag, SKIP1 to SKIP5,
 * between 0 and 1, and show or hide the skip button's first child to match the stored value.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Tutorial1Script : MonoBehaviour
{

    /// <summary>
    /// The btn_ skip.
    /// </summary>
    public GameObject btn_Skip;
    public GameObject Hand;
    public GameObject parent;
    public GameObject txt_Tutorial;

    void Start()
    {

        // Scenes not listed here keep the layout set in the editor.
        if (SceneManager.GetActiveScene().name == "Proto1" || SceneManager.GetActiveScene().name == "Proto4")
        {
            parent.transform.GetComponent<RectTransform>().localScale = new Vector2(.8f, .8f);
            parent.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 100f);
            txt_Tutorial.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,-150f);
        }
        else if (SceneManager.GetActiveScene().name == "Proto2")
        {
            parent.transform.GetComponent<RectTransform>().localScale = new Vector2(.8f, .8f);
            parent.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 50);
        }
        else if (SceneManager.GetActiveScene().name == "Proto5")
        {
            parent.transform.GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
            txt_Tutorial.transform.GetComponent<RectTransform>().localScale = new Vector2(.8f, .8f);

        }
            

    }

    public void OnHandChange()
    {
        // Exact float comparison: the hand flips only when x is exactly 120 or -120 (120 becomes
        // -120 and back); any other x leaves it in place before the animation replays.
        if (Hand.transform.GetComponent<RectTransform>().localPosition.x == 120)
        {
            Hand.transform.GetComponent<RectTransform>().localPosition = new Vector2(-120, Hand.transform.GetComponent<RectTransform>().localPosition.y);
        }
        else if (Hand.transform.GetComponent<RectTransform>().localPosition.x == -120)
        {
            Hand.transform.GetComponent<RectTransform>().localPosition = new Vector2(120, Hand.transform.GetComponent<RectTransform>().localPosition.y);
        }
        // Activated first, since OnHandAnimationComplete hides it in most scenes; Play names the
        // Animator state, so the name must match the controller.
        Hand.SetActive(true);
        Hand.transform.GetComponent<Animator>().Play("FingurAnimation");
    }

    public void OnHandChangeProto2()
    {
        // Does nothing outside Proto2; there the hand swaps between x 250 and -250 under the same
        // exact-match rule as OnHandChange.
        if (SceneManager.GetActiveScene().name == "Proto2")
        {

            if (Hand.transform.GetComponent<RectTransform>().localPosition.x == 250)
            {
                Hand.transform.GetComponent<RectTransform>().localPosition = new Vector2(-250, Hand.transform.GetComponent<RectTransform>().localPosition.y);
            }
            else if (Hand.transform.GetComponent<RectTransform>().localPosition.x == -250)
            {
                Hand.transform.GetComponent<RectTransform>().localPosition = new Vector2(250, Hand.transform.GetComponent<RectTransform>().localPosition.y);

            }
            Hand.SetActive(true);
            Hand.transform.GetComponent<Animator>().Play("FingurAnimation");
        }
    }

    public void OnHandChangeProto4()
    {
        Hand.SetActive(true);
        Hand.transform.GetComponent<Animator>().Play("FingurAnimation5");
    }

    public void OnHandChangeProto6()
    {
        // Unlike the other handlers, this one does not activate the hand first.
        Hand.transform.GetComponent<Animator>().Play("FingurAnimation6");
    }

    public void OnHandAnimationComplete()
    {
        // In Proto4 the hand stays visible after each animation.
        if (SceneManager.GetActiveScene().name != "Proto4")
        {
            Hand.SetActive(false);
        }
    }

    public void OnClickSkip1()
    {
        // An unset key reads 0, so the first click stores 1 and shows the indicator, and the next
        // stores 0 and hides it.
        if (PlayerPrefs.GetInt("SKIP1") == 0)
        {
            PlayerPrefs.SetInt("SKIP1", 1);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("SKIP1", 0);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same toggle on SKIP2; all five handlers share btn_Skip, so its indicator reflects whichever
    /// key was toggled last.
    /// </summary>
    public void OnClickSkip2()
    {
        if (PlayerPrefs.GetInt("SKIP2") == 0)
        {
            PlayerPrefs.SetInt("SKIP2", 1);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("SKIP2", 0);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void OnClickSkip3()
    {
        if (PlayerPrefs.GetInt("SKIP3") == 0)
        {
            PlayerPrefs.SetInt("SKIP3", 1);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("SKIP3", 0);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void OnClickSkip4()
    {
        if (PlayerPrefs.GetInt("SKIP4") == 0)
        {
            PlayerPrefs.SetInt("SKIP4", 1);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("SKIP4", 0);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void OnClickSkip5()
    {
        if (PlayerPrefs.GetInt("SKIP5") == 0)
        {
            PlayerPrefs.SetInt("SKIP5", 1);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("SKIP5", 0);
            btn_Skip.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}

/*
 * Private setters tint this object's Image with entries 0 to 3 of
 * player_mode5.Instance.color_list, so that list needs at least four colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPointerScript : MonoBehaviour
{
    private void ChangeToYellow()
    {
        GetComponent<Image>().color = player_mode5.Instance.color_list[0];
    }
    private void ChangeToGreen()
    {
        GetComponent<Image>().color = player_mode5.Instance.color_list[1];
    }
    private void ChangeToBlue()
    {
        GetComponent<Image>().color = player_mode5.Instance.color_list[2];
    }
    private void ChangeToRed()
    {
        GetComponent<Image>().color = player_mode5.Instance.color_list[3];
    }
}

using UnityEngine;

/// <summary>
/// On each tile: the grid cell it stands in, and whether the current flood fill has counted it.
/// </summary>
public class ColorController : MonoBehaviour
{
    public int iValue;
    public int jValue;
    public bool isChecked;

    public void SetIndexValue(int i, int j)
    {
        iValue = i;
        jValue = j;
    }
}

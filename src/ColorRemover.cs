/*
 * Runs a drag-and-drop tile game on a board of 6 columns and 8 rows. At start it deals a top strip
 * of six random tiles and three board tiles, then runs a repeating 20-second timer bar. Each time
 * the bar empties, rows whose tiles all have free cells below drop one step, and the strip is
 * dealt again. Dragging a strip or board tile onto an empty cell places it, flood-fills orthogonal
 * neighbours that share its tag, and 0.1 s later destroys the group if it holds two or more tiles.
 * COLOR_GRID, SelectedColorArray and each tile's isChecked flag carry state between these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ColorRemover : MonoBehaviour  {
	public GameObject[] color_prefs;
    /// <summary>
    /// Indexed [column, row]; cell (i, j) sits at world (xStart + 1.2·i, yStart + 1.2·j). Only rows
    /// 0–7 are read or written, so board tiles span y from -4.8 to 3.6, with the strip above at
    /// 4.8.
    /// </summary>
    private GameObject[,] COLOR_GRID = new GameObject[6, 9];
    float xStart = -3f;
    float yStart = -4.8f;
    private RaycastHit2D hit;
    /// <summary>
    /// The dragged tile: set by a press that hits a collider, cleared by a release over an empty
    /// cell.
    /// </summary>
    private Transform SelectedColor;
    /// <summary>
    /// The group gathered by the flood fill, seeded with the picked tile; RemoveColors uses it up
    /// and replaces it.
    /// </summary>
    List<GameObject> SelectedColorArray = new List<GameObject>();
    public GameObject TileHighlighter;
    /// <summary>
    /// Last empty cell under the pointer; it is both the highlighter spot and the drop target.
    /// </summary>
    private int iValue, jValue;
    GameObject[] startColorArray = new GameObject[6];
    List<GameObject> StripTiles = new List<GameObject>();
    /// <summary>
    /// Cell under the pointer, updated on every GetCellIndex call whether empty or not.
    /// </summary>
    private int temp_i, temp_j;
    public RectTransform timer_rect;
    // Use this for initialization
    void Start () {
        AddColorStrip();
    }

    void AddColorStrip()
    {
        for (int i = 0; i < 6; i++)
        {
            GameObject colorObj = Instantiate(color_prefs[Random.Range(0, color_prefs.Length)], Vector2.zero, Quaternion.identity);
            colorObj.transform.position = new Vector2(xStart + i * 1.2f, 4.8f);
            StripTiles.Add(colorObj);
        }
        int tempI = Random.Range(0, 6);
        int tempJ = Random.Range(0, 8);
        int randIValue;
        int randJValue;
        for (int i = 0; i < 3; i++)
        {
            // Redraws until the cell is free and is not in the previous tile's column with a
            // different row. The seed cell starts empty, so the first tile may land exactly on it,
            // but each later tile goes to a column other than the previous tile's.
            do
            {
                randIValue = Random.Range(0, 6);
                randJValue = Random.Range(0, 8);
            }
            while ((tempI == randIValue && tempJ != randJValue) || COLOR_GRID[randIValue, randJValue] != null);
            tempI = randIValue;
            tempJ = randJValue;
            GameObject falling_object = Instantiate(color_prefs[Random.Range(0, color_prefs.Length)], Vector2.zero, Quaternion.identity);
            falling_object.transform.position = new Vector2(xStart + tempI * 1.2f, yStart + tempJ * 1.2f);
            // The tile keeps its cell so RemoveColors can clear the right grid entry.
            falling_object.GetComponent<ColorController>().SetIndexValue(randIValue, randJValue);
            COLOR_GRID[randIValue, randJValue] = falling_object;
        }


        // The bar's x scale falls to 0 over 20 s at a constant rate; OnCompleteTime restarts it,
        // so the cycle repeats.
        timer_rect.DOScaleX(0f, 20f).OnComplete(OnCompleteTime).SetEase(Ease.Linear);

    }

    void OnCompleteTime()
    {
        // The finished tween left the scale at 0, so it is reset to 1 before the next run.
        timer_rect.localScale = new Vector2(1, 1);
        timer_rect.DOScaleX(0f, 20f).OnComplete(OnCompleteTime).SetEase(Ease.Linear);


        // Rows 1–7 are scanned upward; row 0 has nothing below it. A row drops only when every
        // occupied cell in it has an empty cell directly below, so one blocked tile holds the
        // whole row. Row i-1 is never revisited after row i moves into it, so each row falls at
        // most one step per tick.
        for(int i=1;i<8;i++)
        { 
            bool isCheck = true;
            for (int j = 0; j < 6; j++)
            {
                if (COLOR_GRID[j, i] != null)
                {
                    if (COLOR_GRID[j, i-1] == null)
                    {
                        if(GameManager.Instance.b_Debug)
                        {
                        Debug.Log("Next Cell is Empty");
                        }
                    }
                    else
                    {
                        isCheck = false;
                        break;
                    }
                }
            }
            if(isCheck)
            {   
                for (int j = 0; j < 6; j++)
                {
                    if (COLOR_GRID[j, i] != null)
                    {
                        
                         // Moves the reference, snaps the tile to its new cell centre and updates
                         // its stored index, so the grid, the position and the ColorController
                         // agree.
                         COLOR_GRID[j, i-1] = COLOR_GRID[j, i];
                         COLOR_GRID[j, i] = null;
                         COLOR_GRID[j, i-1].transform.position= new Vector2(xStart + j * 1.2f, yStart + (i-1) * 1.2f);
                         COLOR_GRID[j, i-1].GetComponent<ColorController>().SetIndexValue(j, i-1);
                 }
                }
            }
        }
        // Leftover strip tiles from the previous deal go, except one that is held.
        for (int i = 0; i < StripTiles.Count; i++)
        {
            // Tiles already dropped onto the board were taken out of this list on release, so they
            // are left alone.
            if (StripTiles[i].transform != SelectedColor)
            {
                Destroy(StripTiles[i]);
            }
        }
        StripTiles = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            GameObject falling_object = Instantiate(color_prefs[Random.Range(0, color_prefs.Length)], Vector2.zero, Quaternion.identity);
            falling_object.transform.position = new Vector2(xStart + i * 1.2f, 4.8f);
            startColorArray[i] = falling_object;
            StripTiles.Add(falling_object);
        }
    }
	// Update is called once per frame
	void Update () {
      
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {

            Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            hit = Physics2D.Raycast(new Vector2(mp.x, mp.y), new Vector3(0.0f, 0.0f, 10f));
            // Sets temp_i/temp_j to the pressed cell, which is used below to free the picked
            // tile's grid entry.
            GetCellIndex(mp);
            if (SelectedColor == null && hit.collider != null)
            {
                if (!TileHighlighter.activeSelf)
                {
                    TileHighlighter.SetActive(true);
                }
                SelectedColor = hit.collider.transform;
                // Order 10 draws the dragged tile above the others; it returns to 3 on drop.
                SelectedColor.GetComponent<SpriteRenderer>().sortingOrder = 10;
                // The picked tile's cell is freed so it can be dropped back there. A strip tile
                // holds no cell.
                if (COLOR_GRID[temp_i, temp_j] == SelectedColor.gameObject)
                {
                    COLOR_GRID[temp_i, temp_j] = null;
                }
                // Seeds the group with the picked tile and marks it, so the flood fill cannot add
                // it a second time.
                if (SelectedColorArray.IndexOf(SelectedColor.gameObject) == -1)
                {
                    SelectedColor.GetComponent<ColorController>().isChecked = true;
                    SelectedColorArray.Add(SelectedColor.gameObject);
                }
            }
        }
        if (Input.GetKey(KeyCode.Mouse0))
        {
            Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GetCellIndex(mp);
            if (SelectedColor != null)
            {
                // The highlighter sits on the last empty cell pointed at, which may differ from
                // the cell under the pointer.
                TileHighlighter.transform.position = new Vector2(xStart + iValue * 1.2f, yStart + jValue * 1.2f);

                // The tile follows the pointer within the board's x range and between the bottom
                // row and the strip.
                SelectedColor.position = new Vector3(Mathf.Clamp(mp.x, -3f, 3f), Mathf.Clamp(mp.y, -4.8f, 4.8f), 0);
            }
        }
        if (Input.GetKeyUp(KeyCode.Mouse0) && SelectedColor)
        {
            // Over an occupied target the tile stays held, and the next press-and-drag moves it
            // again.
            if (COLOR_GRID[iValue, jValue] == null)
            {
                StripTiles.Remove(SelectedColor.gameObject);
                SelectedColor.position = new Vector2(xStart + iValue * 1.2f, yStart + jValue * 1.2f);
                // The tile must be in the grid before the flood fill, which reads COLOR_GRID[i, j]
                // to get the tag it matches.
                COLOR_GRID[iValue, jValue] = SelectedColor.gameObject;
                RecursionToRemoveColor(SelectedColor.gameObject, iValue, jValue);
                SelectedColor.GetComponent<SpriteRenderer>().sortingOrder = 3;
                // This runs after the flood fill but before RemoveColors, which is delayed 0.1 s
                // and reads this index to clear the cell.
                SelectedColor.GetComponent<ColorController>().SetIndexValue(iValue, jValue);
                SelectedColor = null;

                TileHighlighter.SetActive(false);

            }
        }

    }
    void RemoveColors()
    {
        // A group of one is the dropped tile with no matching neighbour, so it stays and its flag
        // is cleared. A tile dropped beside one same-tag tile makes a group of two, and both are
        // destroyed.
        if (SelectedColorArray.Count >= 2)
        {
            for (int i = 0; i < SelectedColorArray.Count; i++)
            {
                COLOR_GRID[SelectedColorArray[i].GetComponent<ColorController>().iValue, SelectedColorArray[i].GetComponent<ColorController>().jValue] = null;
                Destroy(SelectedColorArray[i].gameObject);

            }

        }
        else
        {
            for (int i = 0; i < SelectedColorArray.Count; i++)
            {
                SelectedColorArray[i].GetComponent<ColorController>().isChecked = false;
            }
        }
        SelectedColorArray = new List<GameObject>();

    }

    /// <summary>
    /// Depth-first flood fill from (i, j) over the four orthogonal neighbours within columns 0–5
    /// and rows 0–7 whose tag equals this cell's. isChecked marks visited tiles, so each joins
    /// SelectedColorArray once and the recursion ends.
    /// </summary>
    void RecursionToRemoveColor(GameObject color, int i, int j)
    {
        if (i + 1 < 6)
        {
            if (COLOR_GRID[i + 1, j] != null)
            {
                if (COLOR_GRID[i, j].transform.tag == COLOR_GRID[i + 1, j].transform.tag)
                {
                    if (COLOR_GRID[i + 1, j].GetComponent<ColorController>().isChecked == false)
                    {
                        SelectedColorArray.Add(COLOR_GRID[i + 1, j]);
                        COLOR_GRID[i + 1, j].GetComponent<ColorController>().isChecked = true;
                        RecursionToRemoveColor(COLOR_GRID[i + 1, j], i + 1, j);
                    }
                }
            }
        }
        if (i - 1 >= 0)
        {
            if (COLOR_GRID[i - 1, j] != null)
            {
                if (COLOR_GRID[i, j].transform.tag == COLOR_GRID[i - 1, j].transform.tag)
                {
                    if (COLOR_GRID[i - 1, j].GetComponent<ColorController>().isChecked == false)
                    {
                        SelectedColorArray.Add(COLOR_GRID[i - 1, j]);
                        COLOR_GRID[i - 1, j].GetComponent<ColorController>().isChecked = true;
                        RecursionToRemoveColor(COLOR_GRID[i - 1, j], i - 1, j);
                    }
                }
            }
        }
        if (j - 1 >= 0)
        {

            if (COLOR_GRID[i, j - 1] != null)
            {
                if (COLOR_GRID[i, j].transform.tag == COLOR_GRID[i, j - 1].transform.tag)
                {
                    if (COLOR_GRID[i, j - 1].GetComponent<ColorController>().isChecked == false)
                    {
                        SelectedColorArray.Add(COLOR_GRID[i, j - 1]);
                        COLOR_GRID[i, j - 1].GetComponent<ColorController>().isChecked = true;
                        RecursionToRemoveColor(COLOR_GRID[i, j - 1], i, j - 1);
                    }
                }
            }
        }
        if (j + 1 < 8)
        {

            if (COLOR_GRID[i, j + 1] != null)
            {
                if (COLOR_GRID[i, j].transform.tag == COLOR_GRID[i, j + 1].transform.tag)
                {
                    if (COLOR_GRID[i, j + 1].GetComponent<ColorController>().isChecked == false)
                    {
                        SelectedColorArray.Add(COLOR_GRID[i, j + 1]);
                        COLOR_GRID[i, j + 1].GetComponent<ColorController>().isChecked = true;
                        RecursionToRemoveColor(COLOR_GRID[i, j + 1], i, j + 1);
                    }
                }
            }
        }
        // Every recursive call cancels the pending request and schedules a new one, so
        // RemoveColors runs once, 0.1 s after the outermost call returns.
        CancelInvoke("RemoveColors");
        Invoke("RemoveColors", 0.1f);
    }
   
    void GetCellIndex(Vector2 mp)
    {
        // Rounds to the nearest cell centre. For x = -2.5, |(-3 + 2.5 - 0.6) / 1.2| = 0.92 floors
        // to column 0, and x = -2.3 gives 1.08, column 1, so the border is -2.4, halfway between
        // centres. The strip's y = 4.8 gives 8.5, clamped to row 7.
        temp_i = Mathf.FloorToInt(Mathf.Abs((xStart - mp.x - 0.6f) / 1.2f));
        temp_j = Mathf.FloorToInt(Mathf.Abs((yStart - mp.y - 0.6f) / 1.2f));
        temp_i = Mathf.Clamp(temp_i, 0, 5);
        temp_j = Mathf.Clamp(temp_j, 0, 7);
        
        // An occupied cell leaves iValue/jValue unchanged, so the last empty cell stays the
        // target.
        if (COLOR_GRID[temp_i, temp_j] == null)
        {
            iValue = temp_i;
            jValue = temp_j;
        }
    }
}

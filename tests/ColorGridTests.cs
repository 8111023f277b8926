using System;
using System.Linq;
using UnityEngine;
using Xunit;

// With seed 1 the deal is: strip red, red, red, blue, blue, red; red in cell (0, 5), blue in (1, 2),
// red in (4, 5). Cell (i, j) stands at (-3 + 1.2i, -4.8 + 1.2j).
public class ColorGridTests : HostTest
{
    ColorRemover grid;

    void LoadGrid()
    {
        Load("Proto3", () =>
        {
            Basics();
            grid = Add<ColorRemover>();
            grid.color_prefs = new[] { Tile("Red"), Tile("Blue") };
            grid.TileHighlighter = Make("Highlighter");
            grid.timer_rect = Make("Timer", typeof(RectTransform)).GetComponent<RectTransform>();
        });
    }

    static GameObject Tile(string colour)
    {
        GameObject tile = Make(colour, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ColorController)).AsPrefab();
        tile.tag = colour;
        return tile;
    }

    static GameObject At(float x, float y) => Clones().Single(t => Math.Abs(t.transform.position.x - x) < 0.01f && Math.Abs(t.transform.position.y - y) < 0.01f);

    static GameObject DragTile(float x, float y, float toX, float toY)
    {
        Frames(10);
        GameObject tile = At(x, y);
        Press(x, y);
        Pointer(toX, toY);
        Frames(1);
        Release();
        return tile;
    }

    [Fact]
    public void TheDealPutsAStripOnTopAndThreeTilesInTheirCells()
    {
        // With seed 13 a grid tile is first drawn on a cell that another one already holds.
        UnityEngine.Random.InitState(13);
        LoadGrid();
        Assert.Equal(new[] { -3f, -1.8f, -0.6f, 0.6f, 1.8f, 3f }, Clones().Where(t => t.transform.position.y == 4.8f).Select(t => (float)Math.Round(t.transform.position.x, 2)));
        ColorController[] cells = Clones().Where(t => t.transform.position.y != 4.8f).Select(t => t.GetComponent<ColorController>()).ToArray();
        Assert.Equal(3, cells.Length);
        foreach (ColorController cell in cells)
            Assert.Same(cell.gameObject, At(-3 + 1.2f * cell.iValue, -4.8f + 1.2f * cell.jValue));
        Seconds(10);
        Assert.Equal(0.5f, grid.timer_rect.localScale.x, 2);
    }

    [Fact]
    public void DroppingATileBesideItsColourRemovesTheGroupATenthOfASecondLater()
    {
        LoadGrid();
        GameObject beside = At(-3, 1.2f);
        GameObject dropped = DragTile(-3, 4.8f, -2.9f, 0.1f);
        Assert.Same(dropped, At(-3, 0));
        Frames(4);
        Assert.True(dropped != null && beside != null);
        Frames(2);
        Assert.True(dropped == null && beside == null);
    }

    [Fact]
    public void ALoneOrOtherColouredTileStaysAndAReleaseOverATakenCellKeepsTheTileHeld()
    {
        LoadGrid();
        GameObject lone = DragTile(-1.8f, 4.8f, 0.6f, -4.8f);
        GameObject blue = DragTile(0.6f, 4.8f, 1.8f, 0);
        GameObject top = DragTile(-0.6f, 4.8f, 1.8f, 3.6f);
        Frames(10);
        foreach (GameObject tile in new[] { lone, blue, top, At(1.8f, 1.2f) })
            Assert.False(tile == null || tile.GetComponent<ColorController>().isChecked);
        Assert.Same(blue, At(1.8f, 0));
        // A tile picked from the top row frees its cell, so releasing it there puts it back.
        Press(1.8f, 3.6f);
        Release();
        Assert.Equal(3, top.GetComponent<SpriteRenderer>().sortingOrder);
        // The strip tile above it has passed no free cell, so its release keeps it held.
        GameObject held = At(1.8f, 4.8f);
        Press(1.8f, 4.8f);
        Release();
        Assert.Equal(10, held.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.True(grid.TileHighlighter.activeSelf);
    }

    [Fact]
    public void EveryTwentySecondsRowsDropWhereTheRowBelowIsFreeAndANewStripIsDealt()
    {
        LoadGrid();
        GameObject[] fall = { At(-3, 1.2f), At(1.8f, 1.2f) };
        GameObject[] blocked = { DragTile(0.6f, 4.8f, -1.8f, -4.8f), DragTile(-1.8f, 4.8f, -1.8f, -3.6f), At(-1.8f, -2.4f) };
        Seconds(20);
        Assert.Equal(fall, new[] { At(-3, 0), At(1.8f, 0) });
        Assert.All(fall, t => Assert.Equal(4, t.GetComponent<ColorController>().jValue));
        Assert.Equal(blocked, new[] { At(-1.8f, -4.8f), At(-1.8f, -3.6f), At(-1.8f, -2.4f) });
        Assert.Equal(6, Clones().Count(t => t.transform.position.y == 4.8f));
        Assert.InRange(grid.timer_rect.localScale.x, 0.95f, 1f);
        // The cell that a dropped row left is free again.
        Assert.Same(DragTile(0.6f, 4.8f, -3, 1.2f), At(-3, 1.2f));
    }
}

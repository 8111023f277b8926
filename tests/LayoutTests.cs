/*
 * Checks where the layout scripts put a scene's pieces after its first loaded frame, for a given
 * screen height and game mode. Each test sets Screen.height, while the width stays at the 1080
 * that HostTest gives. It then loads a scene by name through HostTest.Load, whose callback builds
 * the objects, and reads the children's x positions with Xs. Row adds each row to
 * ColorParentScript.Proto_List, the list whose pieces the tests expect to be moved.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LayoutTests : HostTest
{
    // A row of pieces at x 9, one above the other, listed in the script's Proto_List.
    static GameObject Row(ColorParentScript script, int count)
    {
        // Pieces start at x 9, away from every expected spot, so a piece the script leaves alone
        // still reads 9, as the 9:16 case checks.
        GameObject row = Make("Row");
        for (int i = 0; i < count; i++)
            Make(row, "Piece").transform.position = new Vector2(9, i);
        script.Proto_List.Add(row);
        return row;
    }

    /// <summary>
    /// Reads the world x of each child in sibling order.
    /// </summary>
    static float[] Xs(GameObject row) => Enumerable.Range(0, row.transform.childCount).Select(i => row.transform.GetChild(i).position.x).ToArray();

    [Fact]
    public void OnAnEighteenByThirtySevenScreenProto1SpacesItsFivePieces()
    {
        // 1080 x 2220 reduces to 18:37, both sides divided by 60.
        Screen.height = 2220;
        GameObject pieces = null;
        Load("Proto1", () => pieces = Row(Add<ColorParentScript>(), 5));
        // Pieces go out from the centre in steps of 1.15, alternating left and right: 0, then
        // -1.15 and 1.15, then -2.3 and 2.3, while y stays at each piece's index.
        Assert.Equal(new[] { 0, -1.15f, 1.15f, -2.3f, 2.3f }, Xs(pieces));
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(i, pieces.transform.GetChild(i).position.y);
            Assert.Equal(new Vector3(0.9f, 0.9f, 0), pieces.transform.GetChild(i).localScale);
        }
    }

    [Fact]
    public void OnOneByTwoProto2SplitsItsRowsAndProto4LowersItsParentAndOtherRatiosKeepTheLayout()
    {
        // 1080 x 2160 is 1:2.
        Screen.height = 2160;
        var rows = new List<GameObject>();
        Load("Proto2", () =>
        {
            var script = Add<ColorParentScript>();
            for (int count = 2; count <= 10; count += 2)
                rows.Add(Row(script, count));
        });
        // The first half of each row goes to x 2.1 and the rest to -2.1, so a row of 6 gives three
        // at 2.1 and three at -2.1. The counts run 2, 4 and so on up to 10, so each half is exact.
        Assert.All(rows, row => Assert.Equal(Xs(row).Select((x, i) => i < row.transform.childCount / 2 ? 2.1f : -2.1f), Xs(row)));
        ColorParentScript parent = null;
        Load("Proto4", () => parent = Add<ColorParentScript>());
        // At 1:2 the Proto4 parent is lowered from 0 to y -3.
        Assert.Equal(-3, parent.transform.position.y);
        Screen.height = 1920;
        GameObject pieces = null;
        Load("Proto1", () => pieces = Row(Add<ColorParentScript>(), 5));
        // 1080 x 1920 is 9:16, a ratio with no layout here, so every piece keeps x 9.
        Assert.All(Xs(pieces), x => Assert.Equal(9, x));
    }

    [Fact]
    public void InModeThreeEachColourGroupsFirstHalfGoesToTheRightEdgeAndTheRestToTheLeft()
    {
        // Mode 2 is the control: the pieces are placed at x 0 and stay there, so its edge is 0.
        foreach (int mode in new[] { 2, 3 })
        {
            var groups = new List<GameObject>();
            Load("Proto2", () =>
            {
                Basics().GAME_MODE = mode;
                GameObject colours = Make("Colours");
                for (int count = 4; count <= 5; count++)
                {
                    groups.Add(Make(colours, "Group"));
                    for (int i = 0; i < count; i++)
                        Make(groups.Last(), "Colour").transform.position = new Vector2(0, i);
                }
                // SetPosition gets the groups as the children of Colours.
                Add<SetPosition>().ColorParent = colours.transform;
            });
            // Half of a 1080x1920 screen is 2.8125 world units wide.
            float edge = mode == 3 ? 2.1125f : 0;
            // 2.1125 lies 0.7 inside the 2.8125 half width. A group of 4 splits 2 right and 2
            // left, while a group of 5 also puts only 2 right, since 5 / 2 rounds down, and 3
            // left.
            Assert.Equal(new[] { edge, edge, -edge, -edge }, Xs(groups[0]), (a, b) => System.Math.Abs(a - b) < 0.0001f);
            Assert.Equal(new[] { edge, edge, -edge, -edge, -edge }, Xs(groups[1]), (a, b) => System.Math.Abs(a - b) < 0.0001f);
        }
    }

    [Fact]
    public void Proto100KeepsOnlyTheTwoBallRootOn()
    {
        Proto100 proto = null;
        Load("Proto100", () =>
        {
            proto = Add<Proto100>();
            proto.root_2_balls = Make("2 balls");
            proto.root_4_balls = Make("4 balls");
            proto.root_6_balls = Make("6 balls");
        });
        // After the load frame only the two-ball root stays active.
        Assert.Equal(new[] { true, false, false }, new[] { proto.root_2_balls.activeSelf, proto.root_4_balls.activeSelf, proto.root_6_balls.activeSelf });
    }
}

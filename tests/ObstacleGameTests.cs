/*
 * Drives the Proto6 obstacle game frame by frame. It covers spinner and mover components that
 * rotate or slide their children, colour obstacles that score or end the game, the drift that
 * starts above a score of twenty, the height indicator and cleanup, and shape pickups. LoadProto6
 * fills game and player before a test's own callback adds obstacles, and Touch then makes contacts
 * by moving the player. Scores are held encrypted, so the tests write them with EncryptionScript
 * and read them with DecryptionScript.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstacleGameTests : HostTest
{
    Proto6_Controller game;
    GameObject player;

    // The player, of the red shape, stands at the origin with three shapes of which the first shows.
    void LoadProto6(Action build)
    {
        Load("Proto6", () =>
        {
            Basics();
            game = Add<Proto6_Controller>();
            // The Rigidbody2D lets the player's collider register contacts with the obstacles'
            // trigger colliders, and the Red tag is the colour that scores.
            player = game.player = Make("Player", typeof(Rigidbody2D), typeof(BoxCollider2D));
            player.tag = "Red";
            for (int i = 0; i < 3; i++)
                Make(player, "Shape" + i).SetActive(i == 0);
            game.currSizeObj = 0.5f;
            game.gameover_panel = Make("GameOver");
            // Hidden at start, so that activeSelf tells whether game over was reached.
            game.gameover_panel.SetActive(false);
            build();
        });
    }

    static T Obstacle<T>(string tag, float x, float y) where T : Component
    {
        // Add names the object after T, gives it the BoxCollider2D and then adds T.
        T obstacle = Add<T>(typeof(BoxCollider2D));
        obstacle.gameObject.tag = tag;
        obstacle.transform.position = new Vector2(x, y);
        obstacle.GetComponent<BoxCollider2D>().isTrigger = true;
        return obstacle;
    }

    /// <summary>
    /// Puts the player on the obstacle at (0, y) for one frame and back at the origin for one
    /// frame, so each call makes one entering contact followed by leaving it.
    /// </summary>
    void Touch(float y)
    {
        player.transform.position = new Vector2(0, y);
        Frames(1);
        player.transform.position = Vector2.zero;
        Frames(1);
    }

    static GameObject Spinner<T>(int parts) where T : Component
    {
        GameObject spinner = Add<T>().gameObject;
        for (int i = 0; i < parts; i++)
            Make(spinner, "Part" + i);
        return spinner;
    }

    /// <summary>
    /// Compares world z angles to three decimals; eulerAngles lie between 0 and 360, so a turn of
    /// -5 reads as 355.
    /// </summary>
    static void Angles(GameObject spinner, params float[] angles)
    {
        for (int i = 0; i < angles.Length; i++)
            Assert.Equal(angles[i], spinner.transform.GetChild(i).eulerAngles.z, 3);
    }

    [Fact]
    public void SpinnersTurnTheirPartsByTheirStepsEachFrame()
    {
        GameObject circles = null, cross = null, upDown = null, inside = null, big = null, ring = null;
        Load("Proto6", () =>
        {
            circles = Spinner<Proto6_3circles>(3);
            cross = Spinner<Proto6_CircleCross>(2);
            upDown = Spinner<Proto6_UpDown>(2);
            inside = Spinner<Proto6_insidecircle1>(2);
            big = Spinner<Proto6_BigCircleCorss>(2);
            GameObject arms = Make(big.transform.GetChild(0).gameObject, "Arms");
            Make(Make(arms, "Left"), "LeftCross");
            Make(Make(arms, "Right"), "RightCross");
            ring = Spinner<Proto6_rcircelRotation>(0);
        });
        Frames(3);
        Angles(circles, 5, 5, 5);
        Angles(cross, 5, 355);
        Angles(upDown, 5, 5);
        // The two inside parts turn opposite ways, 356 being -4.
        Angles(inside, 356, 4);
        // The big circle's first part stays at 0 and its second turns back 5; the arms under the
        // first part stay at 0, while the left cross turns back 5 and the right cross forward 5.
        Angles(big, 0, 355);
        Angles(big.transform.GetChild(0).GetChild(0).gameObject, 0, 0);
        Angles(big.transform.GetChild(0).GetChild(0).GetChild(0).gameObject, 355);
        Angles(big.transform.GetChild(0).GetChild(0).GetChild(1).gameObject, 5);
        // Maps the angle into -180 to 180: 356 gives (536 % 360) - 180 = -4.
        float turned = (ring.transform.eulerAngles.z + 180) % 360 - 180;
        Assert.InRange(Math.Abs(turned), 4 * 0.8f, 4 * 1.3f);
        Frames(4);
        // The first angle covers Load's frame plus three more; four more frames make eight, and
        // the doubled angle shows that the ring turns by one fixed step each frame.
        Assert.Equal(2 * turned, (ring.transform.eulerAngles.z + 180) % 360 - 180, 3);
    }

    [Fact]
    public void MoversPingPongOnThreeSecondLinearLegs()
    {
        Transform bar = null, strip = null;
        Load("Proto6", () =>
        {
            var arms = Add<Proto6_bars_movers>();
            arms.is_bar = true;
            bar = arms.transform;
            Make(bar.gameObject, "Right");
            Make(bar.gameObject, "Left");
            var mover = Add<Proto6_bars_movers>();
            mover.is_strip = mover.strip_moveLeft = true;
            strip = mover.transform;
        });
        // With Load's frame, 270 frames at 60 a second make 4.5 s, the middle of the second 3 s
        // leg, so the arms sit at half of 3.05 and the strip at the centre of its range.
        Frames(269);
        Assert.Equal(new[] { 1.525f, -1.525f, 0 }, new[] { bar.GetChild(0).localPosition.x, bar.GetChild(1).localPosition.x, strip.localPosition.x }, (a, b) => Math.Abs(a - b) < 0.001f);
        Assert.Equal(10, bar.GetChild(0).localPosition.z);
        Frames(90);
        // At 6 s, two full legs, the arms are back at their ends, ±3.05, and the strip is at 2.96.
        Assert.Equal(new[] { 3.05f, -3.05f, 2.96f }, new[] { bar.GetChild(0).localPosition.x, bar.GetChild(1).localPosition.x, strip.localPosition.x });
        Frames(90);
        // At 7.5 s they pass the middle again.
        Assert.Equal(new[] { 1.525f, -1.525f, 0 }, new[] { bar.GetChild(0).localPosition.x, bar.GetChild(1).localPosition.x, strip.localPosition.x }, (a, b) => Math.Abs(a - b) < 0.001f);
    }

    [Fact]
    public void AnObstacleOfThePlayersColourScoresOnceAndAnyOtherEndsTheGameOnce()
    {
        LoadProto6(() =>
        {
            Obstacle<Proto6_static>("Red", 0, 2);
            Obstacle<Proto6_static>("Blue", 0, 4);
        });
        Touch(2);
        // A second contact with the same red obstacle does not score again.
        Touch(2);
        Assert.Equal(1, DecryptionScript.DecryptionToInt(game.GAME_SCORE));
        Touch(4);
        Assert.True(game.gameover_panel.activeSelf);
        game.gameover_panel.SetActive(false);
        // Touching the blue obstacle again leaves the panel hidden, so the game ends only once.
        Touch(4);
        Assert.False(game.gameover_panel.activeSelf);
    }

    [Fact]
    public void OverAScoreOfTwentyHalfTheListedShapesDriftAndIndicateAndCleanUpFollowTheHeight()
    {
        var listed = new List<Proto6_static>();
        Proto6_static unlisted = null, above = null, below = null, level = null, gone = null;
        LoadProto6(() =>
        {
            // Ten red obstacles stand at heights 10 to 19; unlisted, with prev_index 2, is the one
            // expected never to move.
            for (int i = 0; i < 10; i++)
                listed.Add(Obstacle<Proto6_static>("Red", 0, 10 + i));
            unlisted = Obstacle<Proto6_static>("Red", 0, 30);
            unlisted.prev_index = 2;
            above = Obstacle<Proto6_static>("Red", 3, 2);
            below = Obstacle<Proto6_static>("Red", 3, -2);
            level = Obstacle<Proto6_static>("Red", 3, 0.2f);
            gone = Obstacle<Proto6_static>("Red", 3, -20.5f);
        });
        // indicate is 1 for a shape above the player, -1 for one below and 0 for one only 0.2
        // above.
        Assert.Equal(new[] { 1, -1, 0 }, new[] { above.indicate, below.indicate, level.indicate });
        // The shape at -20.5 is destroyed by the load frame, and Unity's == makes a destroyed
        // object equal null.
        Assert.True(gone == null);
        game.GAME_SCORE = EncryptionScript.EncryptionInt64(20);
        Frames(40);
        // At exactly 20 nothing drifts; the drift starts only above 20.
        Assert.All(listed, o => Assert.Equal(0, o.transform.position.x));
        game.GAME_SCORE = EncryptionScript.EncryptionInt64(21);
        Frames(40);
        Proto6_static[] drifting = listed.Where(o => o.transform.position.x < 0).ToArray();
        // Which shapes drift is chosen at random, so the count is only bounded, 2 to 8 of the 10.
        Assert.InRange(drifting.Length, 2, 8);
        Assert.All(drifting, o => Assert.Equal(-0.4f, o.transform.position.x, 3));
        Frames(120);
        // 120 frames later the drifting shapes have moved to between 0.3 and 0.52.
        Assert.All(drifting, o => Assert.InRange(o.transform.position.x, 0.3f, 0.52f));
        Assert.Equal(0, unlisted.transform.position.x);
    }

    [Fact]
    public void TheFirstContactWithAShapeGivesThePlayerThatShapeAndLaterOnesNothing()
    {
        // The pickup is untagged, so it counts as no colour, and what 2 selects the player's third
        // shape.
        LoadProto6(() => Obstacle<Proto6_shapeTransform>("Untagged", 0, 2).what = 2);
        Touch(2);
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => player.transform.GetChild(i).gameObject.activeSelf));
        player.transform.GetChild(0).gameObject.SetActive(true);
        Touch(2);
        // Showing shape 0 again and touching again changes nothing, because only the first contact
        // applies a shape.
        Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, 3).Select(i => player.transform.GetChild(i).gameObject.activeSelf));
    }
}

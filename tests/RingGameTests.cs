/*
 * Drives the ring prototype through its controller in a built scene. Each test builds a ring with
 * optional coloured parts, a ball prefab, a player with a hidden tutorial panel and a hidden
 * game-over panel. It then advances frames or seconds, sets the mouse button or the pointer, and
 * checks ball spawning, colour matches, ring rotation and pausing. The controller and player
 * fields are filled by LoadProto5 inside the scene builder, so each test calls it before touching
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RingGameTests : HostTest
{
    /// <summary>
    /// Indexed in step with controller.color_names, so colours[i] is the colour named
    /// color_names[i]; the pointer test's four events also map onto these entries in order.
    /// </summary>
    static readonly List<Color> colours = new List<Color> { new Color(1, 1, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), new Color(1, 0, 0, 1) };
    Proto5_Controller controller;
    player_mode5 player;

    // The ring as the example builds it: size 4, so the inner box is 1; parts stand on the vertical axis.
    void LoadProto5(params (string name, float y)[] parts)
    {
        Load("Proto5", () =>
        {
            Basics();
            // The ball is a 0.4-unit trigger box, so what the game reacts to is its overlap with
            // the trigger parts below rather than a physical collision.
            GameObject ball = Make("Ball", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(proto5_ball)).AsPrefab();
            ball.GetComponent<SpriteRenderer>().size = ball.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
            ball.GetComponent<BoxCollider2D>().isTrigger = true;
            GameObject ring = Make("Ring", typeof(SpriteRenderer), typeof(ring_mode5));
            ring.GetComponent<SpriteRenderer>().size = new Vector2(4, 4);
            foreach (var (name, y) in parts)
            {
                GameObject part = Make(ring, name, typeof(BoxCollider2D));
                // A part at y 2.3 sits on the rim above the centre, and one at -2.3 sits opposite
                // it, half a turn away.
                part.transform.localPosition = new Vector2(0, y);
                part.GetComponent<BoxCollider2D>().isTrigger = true;
            }
            player = Add<player_mode5>();
            player.panel_Tutorial = Make("Tutorial");
            player.panel_Tutorial.SetActive(false);
            player.color_list = colours;
            // The controller shares its GameObject with proto5_drag, which the drag test fetches
            // back with GetComponent.
            controller = Add<proto5_drag>().gameObject.AddComponent<Proto5_Controller>();
            controller.cir_prefab = ball;
            controller.color_List = colours;
            controller.color_names = new List<string> { "Yellow", "Green", "Blue", "Red" };
            controller.ring = ring;
            controller.gameover_panel = Make("GameOver");
            controller.gameover_panel.SetActive(false);
        });
    }

    [Fact]
    public void TheFirstClickLaunchesTheBallAndLeavingTheBoxSpawnsTheNextOnce()
    {
        LoadProto5();
        // With the tutorial panel shown, the ring holds still, which keeps the angles in this test
        // predictable.
        player.panel_Tutorial.SetActive(true);
        GameObject first = controller.curr_liveBalls[0];
        Frames(5);
        Assert.Equal(Vector3.zero, first.transform.position);
        // colours[2] is Blue, the colour the first ball has while it waits at the origin.
        Assert.Equal(colours[2], first.GetComponent<SpriteRenderer>().color);
        Input.leftButton = true;
        // Forty-five frames after the click, the launched ball is still inside the box, so no
        // second ball exists yet; thirty more frames take it out, and exactly one more ball
        // spawns.
        Frames(45);
        Assert.Single(controller.curr_liveBalls);
        Frames(30);
        Assert.Equal(2, controller.curr_liveBalls.Count);
        GameObject next = controller.curr_liveBalls[1];
        Assert.Equal(colours[controller.color_names.IndexOf(controller.curr_ball_color_name)], next.GetComponent<SpriteRenderer>().color);
        Assert.NotEqual(0, next.transform.eulerAngles.z);
        // The new ball moves at speed 1.5 along its own up direction, compared to three decimals.
        Assert.Equal(next.transform.up.x * 1.5f, next.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(next.transform.up.y * 1.5f, next.GetComponent<Rigidbody2D>().velocity.y, 3);
        Frames(150);
        Assert.True(first == null);
    }

    [Fact]
    public void ABallPassesThePartOfItsColourAndAnyOtherPartEndsTheGame()
    {
        LoadProto5(("Blue", 2.3f), ("Red", -2.3f));
        player.panel_Tutorial.SetActive(true);
        GameObject ball = controller.curr_liveBalls[0];
        Input.leftButton = true;
        Seconds(1.2f);
        // The next ball came in another colour before the first reached its Blue part on the rim.
        GameObject next = controller.curr_liveBalls[1];
        Assert.NotEqual("Blue", controller.curr_ball_color_name);
        Assert.Contains("good", log.ToString());
        // The Blue part let the Blue ball through: it logged a match, the ball still exists and
        // the game-over panel stays hidden.
        Assert.False(ball == null || controller.gameover_panel.activeSelf);
        // The ring turns its Red part into the next ball's way.
        controller.ring.transform.eulerAngles = new Vector3(0, 0, next.transform.eulerAngles.z + 180);
        Seconds(1);
        Assert.True(next == null && controller.gameover_panel.activeSelf);
    }

    [Fact]
    public void ADragTurnsTheRingByTheAngleSweptAroundTheOrigin()
    {
        LoadProto5();
        player.panel_Tutorial.SetActive(true);
        var drag = controller.GetComponent<proto5_drag>();
        // Worked case: the ring starts at 10 degrees. The pointer moves from (1,0) to (0,1),
        // sweeping +90 degrees, which gives 100. It then moves to (1,-1), going from 90 to -45
        // degrees, a sweep of -135, which gives -35, read back as 325.
        controller.ring.transform.eulerAngles = new Vector3(0, 0, 10);
        Pointer(1, 0);
        drag.OnMouseDown1();
        Pointer(0, 1);
        drag.OnMouseDrag1();
        Assert.Equal(100, controller.ring.transform.eulerAngles.z, 2);
        Pointer(1, -1);
        drag.OnMouseDrag1();
        Assert.Equal(325, controller.ring.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void TheRingTurnsHalfADegreeAFrame()
    {
        LoadProto5();
        Frames(9);
        Assert.Equal(5, controller.ring.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void TheRingStandsStillUnderTheTutorialAfterGameOverAndWhilePaused()
    {
        LoadProto5(("Red", 2.3f));
        // Paused frames add no rotation, and after the tutorial run and game over, the ring shows
        // only 0.5 degrees, a single half-degree step.
        ring_mode5.Instance.is_paused = true;
        Frames(5);
        ring_mode5.Instance.is_paused = false;
        player.panel_Tutorial.SetActive(true);
        // The click launches the ball into the Red part while the tutorial shows, which ends the
        // game; hiding the tutorial afterwards must not restart the turning.
        Input.leftButton = true;
        Seconds(1.2f);
        player.panel_Tutorial.SetActive(false);
        Frames(5);
        Assert.True(controller.gameover_panel.activeSelf);
        Assert.Equal(0.5f, controller.ring.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void ThePointersAnimationEventsTakeTheFirstFourColours()
    {
        LoadProto5();
        GameObject pointer = Make("Pointer", typeof(RectTransform), typeof(Image), typeof(UIPointerScript));
        string[] events = { "ChangeToYellow", "ChangeToGreen", "ChangeToBlue", "ChangeToRed" };
        for (int i = 0; i < 4; i++)
        {
            // SendMessage calls the animation-event method by name, and each of the four sets the
            // Image to the colour at its index.
            pointer.SendMessage(events[i]);
            Assert.Equal(colours[i], pointer.GetComponent<Image>().color);
        }
    }
}

/*
 * Covers the revive screen, the menu icon bounce animation, the tutorial screen, the score popup
 * and the main-thread action queue. Each is built in a named scene and driven by frames, seconds
 * or direct calls. Revive tests seed the stored revive price, the video flag and the encrypted
 * coin total in PlayerPrefs before loading, because the screen reads them when it starts. They
 * then check scales, labels, button states, the coin total through Coins() and the scene-load
 * count in loads. Popups are checked by localScale: zero for closed, one for open.
 */
using System;
using System.Collections.Generic;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : HostTest
{
    /// <summary>
    /// Only two colours, so the bounce animation's colour cycle alternates between index 0 and
    /// index 1.
    /// </summary>
    static readonly List<Color> colours = new List<Color> { new Color(1, 0, 0, 1), new Color(0, 0, 1, 1) };
    /// <summary>
    /// White at half alpha, the look of the video button's label and icon once the video revive has
    /// been used.
    /// </summary>
    static readonly Color dim = new Color(1, 1, 1, 0.5f);
    ReviveScript revive;
    Tutorial1Script tutorial;

    /// <summary>
    /// Builds the revive screen in Proto5 with a ButtonHandler whose no-internet popup starts
    /// closed. The coin-revive button's first child holds the price text, and the video button's
    /// children are its label and then its icon, the order the tests read them in by index.
    /// </summary>
    void LoadRevive()
    {
        Load("Proto5", () =>
        {
            Basics();
            Add<Admob_Manager>();
            Add<ButtonHandler>().panel_NoInternet = Panel("NoInternet");
            revive = Add<ReviveScript>();
            revive.Coins = Add<Text>();
            revive.btn_CoinRevive = Make("CoinRevive", typeof(Button));
            Make(revive.btn_CoinRevive, "Price", typeof(Text));
            revive.btn_VideoRevive = Make("VideoRevive", typeof(Button));
            Make(revive.btn_VideoRevive, "Label", typeof(Text));
            Make(revive.btn_VideoRevive, "Icon", typeof(Image));
            revive.IAP_Panel = Panel("Store");
            revive.botton_Button_Popup = Make("Popup", typeof(RectTransform));
            revive.revive_Window = Make("Window", typeof(RectTransform));
        });
    }

    // A popup, closed at scale zero.
    static GameObject Panel(string name)
    {
        GameObject panel = Make(name, typeof(RectTransform));
        panel.transform.localScale = Vector3.zero;
        return panel;
    }

    /// <summary>
    /// Coins are stored as an encrypted string under TOTALCOINS, so tests write them through the
    /// same encryption the game reads back.
    /// </summary>
    static void SetCoins(long coins) => PlayerPrefs.SetString("TOTALCOINS", EncryptionScript.EncryptionInt64(coins));

    [Fact]
    public void OnATabletTheReviveScreenShrinksAndShowsTwiceThePriceAUsedVideoAndTheCoins()
    {
        // 1536 by 2048 is a tablet aspect, and it shrinks the revive window to 0.6 and the popup
        // to 0.8.
        Screen.width = 1536;
        Screen.height = 2048;
        // A stored price of 50 is shown doubled as 100, and VIDEO_REVIVE 1 marks the video as
        // used, so its button is disabled and dimmed.
        PlayerPrefs.SetInt("COINS_REVIVE", 50);
        PlayerPrefs.SetInt("VIDEO_REVIVE", 1);
        LoadRevive();
        Assert.Equal(new Vector3(0.6f, 0.6f, 0), revive.revive_Window.transform.localScale);
        Assert.Equal(new Vector3(0.8f, 0.8f, 0), revive.botton_Button_Popup.transform.localScale);
        Assert.Equal("100", revive.btn_CoinRevive.transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(revive.btn_VideoRevive.GetComponent<Button>().interactable);
        Assert.Equal(dim, revive.btn_VideoRevive.transform.GetChild(0).GetComponent<Text>().color);
        Assert.Equal(dim, revive.btn_VideoRevive.transform.GetChild(1).GetComponent<Image>().color);
        // The coin label follows the stored total one frame later, without a reload.
        SetCoins(70);
        Frames(1);
        Assert.Equal("70", revive.Coins.text);
    }

    [Fact]
    public void OnlyTabletRatiosShrinkTheReviveScreenAndAnUnusedVideoStaysOn()
    {
        // Only the width changes here: 1200 and 1280 count as tablet ratios and scale to 0.6,
        // while 1080 keeps scale 1; with no VIDEO_REVIVE key, the video button stays interactable.
        foreach (var (width, scale) in new[] { (1200, 0.6f), (1280, 0.6f), (1080, 1f) })
        {
            Screen.width = width;
            LoadRevive();
            Assert.Equal(scale, revive.revive_Window.transform.localScale.x);
            Assert.True(revive.btn_VideoRevive.GetComponent<Button>().interactable);
        }
    }

    [Fact]
    public void ReviveWithEnoughCoinsPaysTwiceThePriceDoublesItAndReloadsTheScene()
    {
        // Worked case: a price of 50 costs 100, so 150 coins leave 50. The stored price doubles to
        // 100 and shows as 200, and loads reaching 2 means the scene reloaded once after its first
        // load.
        PlayerPrefs.SetInt("COINS_REVIVE", 50);
        SetCoins(150);
        LoadRevive();
        revive.OnReviveComplet();
        Frames(2);
        Assert.Equal(2, loads);
        Assert.Equal(50, Coins());
        Assert.Equal("200", revive.btn_CoinRevive.transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void ReviveWithTooFewCoinsOpensTheStorePanelAndBackClosesIt()
    {
        PlayerPrefs.SetInt("COINS_REVIVE", 50);
        // 99 coins are one short of the doubled price, so the store opens instead, and the coins,
        // price and load count stay untouched.
        SetCoins(99);
        LoadRevive();
        revive.OnReviveComplet();
        // 0.3 seconds lets the panel's scale animation finish before its scale is read.
        Seconds(0.3f);
        Assert.Equal(Vector3.one, revive.IAP_Panel.transform.localScale);
        Assert.Equal((1, 99, 50), (loads, Coins(), PlayerPrefs.GetInt("COINS_REVIVE")));
        revive.OnClickBackIAP();
        Seconds(0.3f);
        Assert.Equal(Vector3.zero, revive.IAP_Panel.transform.localScale);
    }

    [Fact]
    public void TheRewardedVideoRevivesForAHundredCoinsOrWithoutInternetOpensThePopup()
    {
        SetCoins(300);
        LoadRevive();
        // Without internet, the rewarded video only opens the no-internet popup, and the coins and
        // scene stay put.
        Application.internetReachability = NetworkReachability.NotReachable;
        revive.OnClickRewarded();
        Seconds(0.3f);
        Assert.Equal(Vector3.one, ButtonHandler._instance.panel_NoInternet.transform.localScale);
        Assert.Equal((1, 300), (loads, Coins()));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Button button = revive.btn_VideoRevive.GetComponent<Button>();
        revive.OnClickRewarded();
        // The button is disabled at once, before the reward lands.
        Assert.False(button.interactable);
        Frames(2);
        // After the reward, 300 coins drop to 200, the scene reloads and VIDEO_REVIVE is set to 1,
        // which keeps the button off on the reloaded screen.
        Assert.Equal((2, 200, 1), (loads, Coins(), PlayerPrefs.GetInt("VIDEO_REVIVE")));
        Assert.False(revive.btn_VideoRevive.GetComponent<Button>().interactable);
    }

    /// <summary>
    /// Builds an icon Image with a child piece carrying TumbleAnim. The callback picks the
    /// animation mode before the scene starts it, and setting neither flag gives the complex mode.
    /// </summary>
    static TumbleAnim Icon(Action<TumbleAnim> mode)
    {
        GameObject icon = Make("Icon", typeof(RectTransform), typeof(Image));
        var piece = Make(icon, "Piece", typeof(RectTransform), typeof(Image)).AddComponent<TumbleAnim>();
        piece.color_list = colours;
        piece.balanceSpriteList = new List<Sprite> { new Sprite(), new Sprite() };
        mode(piece);
        return piece;
    }

    [Fact]
    public void TheTumbleBounceCyclesTheColoursThroughTheIconAndItsPiece()
    {
        TumbleAnim piece = null;
        Load("Menu1", () => piece = Icon(t => t.is_tumble = true));
        Image image = piece.GetComponent<Image>(), icon = piece.transform.parent.GetComponent<Image>();
        // After 29 frames, the icon has taken colours[1] while the piece keeps colours[0] at rest.
        // Thirty frames on, the piece has changed to colours[1] and risen to y 100, and thirty
        // more bring the icon back to colours[0].
        Frames(29);
        Assert.Equal((colours[1], colours[0]), (icon.color, image.color));
        Assert.Equal(0, piece.transform.localPosition.y);
        Frames(30);
        Assert.Equal((colours[1], 100f), (image.color, piece.transform.localPosition.y));
        Frames(30);
        Assert.Equal(colours[0], icon.color);
    }

    [Fact]
    public void TheBalanceBounceCyclesTheSpritesAndTheComplexOneOnlyThePiecesColour()
    {
        TumbleAnim balance = null, complex = null;
        Load("Menu1", () =>
        {
            balance = Icon(t => t.is_balance = true);
            complex = Icon(t => { });
        });
        // After 49 frames, the balance icon shows the second sprite; after 40 more, both pieces
        // have switched to colours[1], while the complex icon's own colour stays plain white.
        Frames(49);
        Assert.Same(balance.balanceSpriteList[1], balance.transform.parent.GetComponent<Image>().sprite);
        Assert.Equal(colours[0], balance.GetComponent<Image>().color);
        Frames(40);
        Assert.Equal((colours[1], colours[1]), (balance.GetComponent<Image>().color, complex.GetComponent<Image>().color));
        Assert.Equal(new Color(1, 1, 1, 1), complex.transform.parent.GetComponent<Image>().color);
    }

    /// <summary>
    /// Builds the tutorial parts in the given scene. The hand starts hidden at x 120, and the skip
    /// button's first child is its tick mark, hidden at first.
    /// </summary>
    void LoadTutorial(string scene)
    {
        Load(scene, () =>
        {
            tutorial = Add<Tutorial1Script>();
            tutorial.parent = Make("Parent", typeof(RectTransform));
            tutorial.txt_Tutorial = Make("Text", typeof(RectTransform));
            tutorial.Hand = Make("Hand", typeof(RectTransform), typeof(Animator));
            tutorial.Hand.transform.localPosition = new Vector2(120, 0);
            tutorial.Hand.SetActive(false);
            tutorial.btn_Skip = Make("Skip");
            Make(tutorial.btn_Skip, "Tick").SetActive(false);
        });
    }

    [Fact]
    public void TheTutorialLaysOutProto1SwapsTheHandHidesItAtTheEndAndTogglesTheFirstSkip()
    {
        LoadTutorial("Proto1");
        // Proto1 layout: the parent is scaled to 0.8 and lifted to y 100, and the text sits at y
        // -150.
        Assert.Equal(new Vector3(0.8f, 0.8f, 0), tutorial.parent.transform.localScale);
        Assert.Equal(new Vector2(0, 100), tutorial.parent.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(0, -150), tutorial.txt_Tutorial.GetComponent<RectTransform>().anchoredPosition);
        // Each hand change mirrors the hand's x, from 120 to -120 and back, shows the hand and
        // plays FingurAnimation.
        tutorial.OnHandChange();
        Assert.Equal((-120f, true, "FingurAnimation"), (tutorial.Hand.transform.localPosition.x, tutorial.Hand.activeSelf, tutorial.Hand.GetComponent<Animator>().stateName));
        tutorial.OnHandChange();
        Assert.Equal(120, tutorial.Hand.transform.localPosition.x);
        tutorial.OnHandAnimationComplete();
        Assert.False(tutorial.Hand.activeSelf);
        // Each skip click flips SKIP1 between 1 and 0 and shows or hides the tick along with it.
        tutorial.OnClickSkip1();
        Assert.Equal((1, true), (PlayerPrefs.GetInt("SKIP1"), tutorial.btn_Skip.transform.GetChild(0).gameObject.activeSelf));
        tutorial.OnClickSkip1();
        Assert.Equal((0, false), (PlayerPrefs.GetInt("SKIP1"), tutorial.btn_Skip.transform.GetChild(0).gameObject.activeSelf));
    }

    [Fact]
    public void EachSceneHasItsTutorialLayoutAndHandHintAndEachSkipTogglesItsOwnKey()
    {
        LoadTutorial("Proto2");
        Assert.Equal((new Vector3(0.8f, 0.8f, 0), new Vector2(0, 50)), (tutorial.parent.transform.localScale, tutorial.parent.GetComponent<RectTransform>().anchoredPosition));
        // OnHandChangeProto2 mirrors whatever x the hand has, here 250 to -250.
        tutorial.Hand.transform.localPosition = new Vector2(250, 0);
        tutorial.OnHandChangeProto2();
        Assert.Equal((-250f, true), (tutorial.Hand.transform.localPosition.x, tutorial.Hand.activeSelf));
        LoadTutorial("Proto5");
        Assert.Equal((new Vector3(1.2f, 1.2f, 0), new Vector3(0.8f, 0.8f, 0)), (tutorial.parent.transform.localScale, tutorial.txt_Tutorial.transform.localScale));
        // After the Proto2 and then the Proto6 change, the hand ends at x 120, hidden, with
        // FingurAnimation6 set.
        tutorial.OnHandChangeProto2();
        tutorial.OnHandChangeProto6();
        Assert.Equal((120f, false, "FingurAnimation6"), (tutorial.Hand.transform.localPosition.x, tutorial.Hand.activeSelf, tutorial.Hand.GetComponent<Animator>().stateName));
        LoadTutorial("Proto4");
        // In Proto4, the end of the animation does not hide the hand: it stays shown and switches
        // to FingurAnimation5.
        tutorial.OnHandChangeProto4();
        tutorial.OnHandAnimationComplete();
        Assert.Equal((true, "FingurAnimation5"), (tutorial.Hand.activeSelf, tutorial.Hand.GetComponent<Animator>().stateName));
        for (int skip = 2; skip <= 5; skip++)
        {
            // Skip2 to Skip5 are called by name through reflection, and each toggles its own SKIP
            // key and the shared tick, as Skip1 does.
            typeof(Tutorial1Script).GetMethod("OnClickSkip" + skip).Invoke(tutorial, null);
            Assert.Equal((1, true), (PlayerPrefs.GetInt("SKIP" + skip), tutorial.btn_Skip.transform.GetChild(0).gameObject.activeSelf));
            typeof(Tutorial1Script).GetMethod("OnClickSkip" + skip).Invoke(tutorial, null);
            Assert.Equal((0, false), (PlayerPrefs.GetInt("SKIP" + skip), tutorial.btn_Skip.transform.GetChild(0).gameObject.activeSelf));
        }
    }

    [Fact]
    public void TheScorePopupHidesItselfWhenItsAnimationEnds()
    {
        GameObject popup = null;
        Load("Proto1", () => popup = Make("Score", typeof(ScoreAnimScript)));
        // OnComplete is the animation-event name the popup answers by deactivating its own
        // GameObject.
        popup.SendMessage("OnComplete");
        Assert.False(popup.activeSelf);
    }

    [Fact]
    public void QueuedActionsRunAtTheNextUpdateWithThoseQueuedWhileDrainingAndRemovalTakesOnlyTheHandler()
    {
        AdHandler handler = null;
        Load("Menu1", () => handler = Add<AdHandler>());
        var ran = new List<string>();
        // An action queued while the queue is draining runs in that same update, so both entries
        // appear after a single frame and none appear before it.
        handler.executeOnMainThread(() =>
        {
            ran.Add("first");
            handler.executeOnMainThread(() => ran.Add("second"));
        });
        Assert.Empty(ran);
        Frames(1);
        Assert.Equal(new[] { "first", "second" }, ran);
        GameObject owner = handler.gameObject;
        // removeFromParent destroys the handler component but not its GameObject, and after the
        // frame the Unity null check reads the component as gone.
        handler.removeFromParent();
        Frames(1);
        Assert.True(handler == null && owner != null);
    }
}

// The start: does Unity's part for the Proto5 scene. It builds the scene from the game's own
// classes, wired as the scene wires them, then runs frames on the commands read from standard input:
// down X Y, move X Y, up, wait S, press NAME, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Every MonoBehaviour that Make adds, in creation order; commands take the first match here,
    /// so the earliest proto5_drag, or the earliest script with a pressed method, wins.
    /// </summary>
    static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

    static void Main()
    {
        // A fixed seed makes the stub's random draws repeat, so the same input gives the same
        // output on each run.
        UnityEngine.Random.InitState(7);
        // The revive price as an earlier game left it saved.
        PlayerPrefs.SetInt("COINS_REVIVE", 50);
        // Price texts for each store product, set before the scene loads so they are already in
        // place when its scripts first run.
        UnityPurchasing.priceTexts[Purchaser.kProductIDConsumable1] = "$0.99";
        UnityPurchasing.priceTexts[Purchaser.kProductIDConsumable2] = "$3.99";
        UnityPurchasing.priceTexts[Purchaser.kProductIDConsumable3] = "$9.99";
        UnityPurchasing.priceTexts[Purchaser.kProductIDConsumable4] = "$11.99";
        UnityPurchasing.priceTexts[Purchaser.kProductIDConsumable5] = "$99.99";
        UnityPurchasing.priceTexts[Purchaser.kProductIDNonConsumable1] = "$2.99";
        UnityPurchasing.priceTexts[Purchaser.kProductIDNonConsumable2] = "$1.99";
        // LoadScene only marks the scene pending: the first Engine.Run frame builds it, then runs
        // Awake and Start on the new scripts.
        SceneManager.Register("Proto5", BuildProto5);
        SceneManager.LoadScene("Proto5");
        Engine.Run(1);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces give no empty words, and a blank line is skipped without an echo.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            switch (words[0])
            {
                // The engine sends no mouse events, so the drag handler is called by hand once
                // pointer and button are set; the frame after it sees GetKeyDown true, because the
                // button was up in the frame before.
                case "down":
                    Point(words);
                    Input.leftButton = true;
                    scripts.OfType<proto5_drag>().First().OnMouseDown1();
                    Engine.Run(1);
                    break;
                case "move":
                    Point(words);
                    // Only the pointer changes; the button stays as it was.
                    scripts.OfType<proto5_drag>().First().OnMouseDrag1();
                    Engine.Run(1);
                    break;
                case "up":
                    // The next frame sees GetKeyUp true, since the button was held in the frame
                    // before.
                    Input.leftButton = false;
                    Engine.Run(1);
                    break;
                case "wait":
                    // Seconds become whole frames at 60 per second: wait 0.5 gives 30 frames,
                    // while wait 0.005 gives 0.3, which rounds to 0, so no frame runs.
                    Engine.Run((int)Math.Round(Number(words[1]) / Engine.deltaTime));
                    break;
                case "press":
                    // The first script in creation order with a public method of that name is
                    // called with no arguments; no frame runs, so the effects show only after a
                    // later command runs one, and a name that no script has throws.
                    MonoBehaviour target = scripts.First(s => s.GetType().GetMethod(words[1]) != null);
                    target.GetType().GetMethod(words[1]).Invoke(target, null);
                    break;
                case "show":
                    foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                        Show(root.transform);
                    break;
            }
        }
    }

    /// <summary>
    /// Runs when the scene load has destroyed the earlier objects; clearing scripts drops the old
    /// ones, and the order of the Make calls below sets the order that commands search.
    /// </summary>
    static void BuildProto5()
    {
        scripts.Clear();
        // The camera stays at x, y zero, so screen point (540, 960), the centre of the stub's 1080
        // by 1920 screen, maps to world (0, 0).
        Make("Main Camera", null, typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        Make("GameManager", null, typeof(GameManager)).GetComponent<GameManager>().b_Debug = true;

        // Colours and names pair up by index; the same colour list object goes to both the
        // controller and the player.
        var colours = new List<Color> { new Color(1, 0.9f, 0, 1), new Color(0, 0.8f, 0.2f, 1), new Color(0, 0.4f, 1, 1), new Color(1, 0.1f, 0.1f, 1) };
        var names = new List<string> { "Yellow", "Green", "Blue", "Red" };

        // Taken out of the scene as a prefab, the ball runs no scripts and touches nothing; only
        // copies made from it enter play, each with a body and a 0.4-unit trigger box.
        GameObject ball = Make("Ball", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(proto5_ball)).AsPrefab();
        ball.GetComponent<SpriteRenderer>().size = new Vector2(0.4f, 0.4f);
        ball.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        ball.GetComponent<BoxCollider2D>().isTrigger = true;

        GameObject ring = Make("Ring", null, typeof(SpriteRenderer), typeof(ring_mode5));
        ring.GetComponent<SpriteRenderer>().size = new Vector2(4, 4);
        // Offsets for top, right, bottom and left, so the colliders named Yellow, Green, Blue and
        // Red sit on those sides of the 4-unit ring.
        var sides = new[] { new Vector2(0, 2.3f), new Vector2(2.3f, 0), new Vector2(0, -2.3f), new Vector2(-2.3f, 0) };
        for (int i = 0; i < 4; i++)
        {
            GameObject part = Make(names[i], ring.transform, typeof(BoxCollider2D));
            part.transform.localPosition = sides[i];
            part.GetComponent<BoxCollider2D>().size = new Vector2(1, 1);
            part.GetComponent<BoxCollider2D>().isTrigger = true;
        }

        // The engine skips inactive objects, so ReviveScript and everything under this panel get
        // no Awake or Update until the panel is activated.
        GameObject gameover = Make("GameOverPanel", null, typeof(RectTransform), typeof(ReviveScript));
        gameover.SetActive(false);
        GameObject storePanel = Make("StorePanel", null, typeof(RectTransform));
        // Hidden by zero scale rather than deactivation, so show still prints it and its labels.
        storePanel.transform.localScale = Vector3.zero;

        var controller = Make("Controller", null, typeof(Proto5_Controller)).GetComponent<Proto5_Controller>();
        controller.cir_prefab = ball;
        controller.color_List = colours;
        controller.color_names = names;
        controller.ring = ring;
        controller.gameover_panel = gameover;
        Make("Drag", null, typeof(proto5_drag));

        var player = Make("Player", null, typeof(player_mode5)).GetComponent<player_mode5>();
        player.panel_Tutorial = Make("TutorialPanel", null, typeof(RectTransform));
        player.panel_Tutorial.SetActive(false);
        player.color_list = colours;
        player.txt_BuyCoins1 = Label("txt_BuyCoins1", storePanel);
        player.txt_BuyCoins2 = Label("txt_BuyCoins2", storePanel);
        player.txt_BuyCoins3 = Label("txt_BuyCoins3", storePanel);
        player.txt_BuyCoins4 = Label("txt_BuyCoins4", storePanel);
        player.txt_BuyCoins5 = Label("txt_BuyCoins5", storePanel);
        player.txt_NoAds6 = Label("txt_NoAds6", storePanel);
        player.txt_PlayerCoins = Label("txt_PlayerCoins", storePanel);

        var tutorial = Make("Tutorial", null, typeof(RectTransform), typeof(Tutorial1Script)).GetComponent<Tutorial1Script>();
        tutorial.parent = Make("TutorialParent", tutorial.transform, typeof(RectTransform));
        tutorial.Hand = Make("Hand", tutorial.parent.transform, typeof(RectTransform), typeof(Animator));
        tutorial.Hand.SetActive(false);
        tutorial.txt_Tutorial = Label("TutorialText", tutorial.gameObject).gameObject;

        Make("Purchaser", null, typeof(Purchaser));
        var buyProto = Make("BuyProto", null, typeof(BuyProtoScript)).GetComponent<BuyProtoScript>();
        buyProto.txt_BuyMoney = Label("txt_BuyMoney", storePanel);
        var buttons = Make("ButtonHandler", null, typeof(ButtonHandler)).GetComponent<ButtonHandler>();
        buttons.panel_NoInternet = Make("NoInternetPopup", null, typeof(RectTransform));
        // Starts at zero scale; ButtonHandler.OnOpenInternet tweens it up to full size.
        buttons.panel_NoInternet.transform.localScale = Vector3.zero;

        var revive = gameover.GetComponent<ReviveScript>();
        // The revive window and its buttons hang under the inactive game-over panel, so frames and
        // show skip them until the panel is activated.
        revive.revive_Window = Make("ReviveWindow", gameover.transform, typeof(RectTransform));
        revive.Coins = Label("Coins", revive.revive_Window);
        revive.btn_CoinRevive = Make("CoinRevive", revive.revive_Window.transform, typeof(RectTransform), typeof(Button));
        Label("Price", revive.btn_CoinRevive);
        revive.btn_VideoRevive = Make("VideoRevive", revive.revive_Window.transform, typeof(RectTransform), typeof(Button));
        Label("Label", revive.btn_VideoRevive);
        Make("Icon", revive.btn_VideoRevive.transform, typeof(RectTransform), typeof(Image));
        revive.botton_Button_Popup = Make("BottomPopup", gameover.transform, typeof(RectTransform));
        revive.IAP_Panel = storePanel;

        Make("Admob", null, typeof(Admob_Manager));
    }

    /// <summary>
    /// RectTransform goes to the constructor because it picks the transform type there; other parts
    /// are added after parenting, and only scripts are recorded. Nothing wakes here: Awake and
    /// Start wait for the next frame.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] parts)
    {
        var gameObject = new GameObject(name, parts.Where(t => t == typeof(RectTransform)).ToArray());
        if (parent != null)
            gameObject.transform.SetParent(parent);
        foreach (Type part in parts.Where(t => t != typeof(RectTransform)))
        {
            if (gameObject.AddComponent(part) is MonoBehaviour script)
                scripts.Add(script);
        }
        return gameObject;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
    }

    static void Point(string[] words)
    {
        // Screen pixels counted from the bottom left, as ScreenToWorldPoint reads them.
        Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
    }

    static float Number(string word)
    {
        // Invariant culture, so 0.5 parses the same on any machine locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Show(Transform transform)
    {
        // An inactive object is left out together with all of its children.
        if (!transform.gameObject.activeSelf)
            return;
        // World position and z angle, but local scale.
        string line = $"{transform.name} at {transform.position} angle {transform.eulerAngles.z:F1} scale {transform.localScale}";
        if (transform.GetComponent<SpriteRenderer>() != null)
            line += " colour " + Colour(transform.GetComponent<SpriteRenderer>().color);
        if (transform.GetComponent<Image>() != null)
            line += " colour " + Colour(transform.GetComponent<Image>().color);
        if (transform.GetComponent<Text>() != null)
            line += $" text \"{transform.GetComponent<Text>().text}\"";
        Console.WriteLine(line);
        // Children print after their parent, depth first, with no indentation.
        for (int i = 0; i < transform.childCount; i++)
            Show(transform.GetChild(i));
    }

    static string Colour(Color colour)
    {
        return $"({colour.r:F2}, {colour.g:F2}, {colour.b:F2}, {colour.a:F2})";
    }
}

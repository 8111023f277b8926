/*
 * Checks the in-app store: product prices reaching the GameManager and each scene's price labels,
 * purchases that fail, need internet, or pay out coins and flags, and restore behaviour per
 * platform. LoadStore resets the Purchaser's static state, seeds a price per product ID in
 * UnityPurchasing.priceTexts, and builds a scene holding every price-label owner. This lets tests
 * show which owner the store fills for the scene it is in. Purchases go through only after
 * PayNextPurchase and are checked through Coins(), PlayerPrefs flags and log text.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoreTests : HostTest
{
    /// <summary>
    /// Seven products in order, five coin packs and then two non-consumables; prices[i] belongs to
    /// ids[i].
    /// </summary>
    static readonly string[] ids = { Purchaser.kProductIDConsumable1, Purchaser.kProductIDConsumable2, Purchaser.kProductIDConsumable3, Purchaser.kProductIDConsumable4, Purchaser.kProductIDConsumable5, Purchaser.kProductIDNonConsumable1, Purchaser.kProductIDNonConsumable2 };
    static readonly string[] prices = { "$1", "$2", "$3", "$4", "$5", "$6", "$7" };
    GameManager manager;

    // Every scene's price holder stands in the scene; the store fills those of the scene it is in.
    void LoadStore(string scene)
    {
        // Purchaser keeps its store in statics, as it would across scene loads.
        foreach (FieldInfo field in typeof(Purchaser).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            field.SetValue(null, null);
        // Each product ID gets its own price text, $1 to $7, so a label showing the wrong price
        // reveals which product it came from.
        for (int i = 0; i < 7; i++)
            UnityPurchasing.priceTexts[ids[i]] = prices[i];
        Load(scene, () =>
        {
            manager = Basics();
            var menu = Add<MainMenu>();
            menu.lock_Panel = Make("Lock");
            var buyProto = Add<BuyProtoScript>();
            buyProto.panel_BuyProto6 = Make("BuyProto6");
            // Every holder's Text fields get labels whichever scene is loaded, so a label left
            // empty means the store skipped that holder.
            foreach (Component holder in new Component[] { menu, buyProto, Add<PlayerController>(), Add<PlayerJuggling>(), Add<player_mode5>(), Add<Proto6_Controller>() })
                Labels(holder);
            GameObject popup = Add<ButtonHandler>().panel_NoInternet = Make("NoInternet");
            popup.transform.localScale = Vector3.zero;
            Add<Purchaser>();
        });
    }

    // Gives each public Text field of the script a label of its own.
    static void Labels(Component script)
    {
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.FieldType == typeof(Text)))
            field.SetValue(script, Add<Text>(typeof(RectTransform)));
    }

    static Component[] Holders() => new Component[] { MainMenu._instance, PlayerController.instance, PlayerJuggling._instance, player_mode5.Instance, Proto6_Controller._instance };

    /// <summary>
    /// Reads the holder's coin-pack labels and txt_NoAds6 in field order; a filled holder shows the
    /// first six prices.
    /// </summary>
    static string[] Prices(Component holder) => holder.GetType().GetFields().Where(f => f.Name.StartsWith("txt_BuyCoins") || f.Name == "txt_NoAds6").Select(f => ((Text)f.GetValue(holder)).text).ToArray();

    [Fact]
    public void OnInitTheStoreFillsThePriceListAndTheScenesPriceLabels()
    {
        LoadStore("Proto5");
        // The full seven-price list reaches the manager; in Proto5, player_mode5 takes the first
        // six and the BuyProto panel the seventh.
        Assert.Equal(prices, manager.price_List);
        Assert.Equal(prices.Take(6), Prices(player_mode5.Instance));
        Assert.Equal("$7", BuyProtoScript._instance.txt_BuyMoney.text);
        Assert.True(manager.b_IAP_Init_Done);
    }

    [Fact]
    public void ASceneLoadedAgainWithTheStoreConnectedGetsItsPriceLabels()
    {
        LoadStore("Proto5");
        // Reloading the scene after the store has connected must still fill the new scene's
        // labels.
        SceneManager.LoadScene("Proto5");
        Frames(1);
        Assert.Equal(prices.Take(6), Prices(player_mode5.Instance));
        Assert.True(manager.b_IAP_Init_Done);
    }

    [Fact]
    public void EachSceneGetsOnlyItsOwnPriceLabels()
    {
        // Pairs each scene with its index in Holders(): Menu1 fills MainMenu, Proto1 and Proto2
        // fill PlayerController, Proto4 fills PlayerJuggling and Proto6 fills Proto6_Controller.
        // Exactly that one holder shows the prices, while BuyProto's $7 label fills in every
        // scene.
        foreach (var (scene, holder) in new[] { ("Menu1", 0), ("Proto1", 1), ("Proto2", 1), ("Proto4", 2), ("Proto6", 4) })
        {
            LoadStore(scene);
            Assert.Equal(new[] { Holders()[holder] }, Holders().Where(h => Prices(h).SequenceEqual(prices.Take(6))));
            Assert.Equal("$7", BuyProtoScript._instance.txt_BuyMoney.text);
        }
    }

    [Fact]
    public void BuyingStartsAPurchaseThatTheStoreRefusesOrWithoutInternetOpensThePopup()
    {
        LoadStore("Proto5");
        // Without PayNextPurchase, the store declines the payment, the failure is logged and no
        // coins are added.
        Purchaser.Instance.BuyConsumable1();
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.sytatro.cpack1', PurchaseFailureReason: PaymentDeclined", log.ToString());
        Assert.Equal(0, Coins());
        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, the purchase only opens the no-internet popup, and no purchase of its product
        // is logged.
        Purchaser.Instance.BuyNonConsumable2();
        Seconds(0.3f);
        Assert.Equal(Vector3.one, ButtonHandler._instance.panel_NoInternet.transform.localScale);
        Assert.DoesNotContain("com.tumble.buy", log.ToString());
    }

    [Fact]
    public void PaidPurchasesAddCoinsToTheScenesCoinLabelSetNoAdsOrUnlockTheTumbleMode()
    {
        var packs = new (string scene, long coins, System.Func<Text> label)[]
        {
            ("Menu1", 500, () => MainMenu._instance.txt_PlayerCoinsMainMenu),
            ("Proto2", 2500, () => PlayerController.instance.txt_PlayerCoins),
            ("Proto4", 7500, () => PlayerJuggling._instance.txt_PlayerCoins),
            ("Proto5", 10000, () => player_mode5.Instance.txt_PlayerCoins),
            ("Proto6", 100000, () => Proto6_Controller._instance.txt_PlayerCoins),
        };
        // Coins add up across the loads, reaching 500, then 3000, 10500, 20500 and 120500, each
        // also shown on that scene's coin label.
        long total = 0;
        for (int i = 0; i < packs.Length; i++)
        {
            LoadStore(packs[i].scene);
            // PayNextPurchase lets the next purchase succeed, so it is called before each buy.
            UnityPurchasing.PayNextPurchase();
            typeof(Purchaser).GetMethod("BuyConsumable" + (i + 1)).Invoke(Purchaser.Instance, null);
            total += packs[i].coins;
            Assert.Equal(total, Coins());
            Assert.Equal(total.ToString(), packs[i].label().text);
        }
        LoadStore("Menu1");
        UnityPurchasing.PayNextPurchase();
        Purchaser.Instance.BuyNonConsumable1();
        Assert.Equal(1, PlayerPrefs.GetInt("NOADS"));
        UnityPurchasing.PayNextPurchase();
        Purchaser.Instance.BuyNonConsumable2();
        Seconds(0.3f);
        // The second non-consumable hides the lock panel, closes the BuyProto6 panel, sets
        // TUMBLE_PURCHASE and leaves the coin total unchanged.
        Assert.False(MainMenu._instance.lock_Panel.activeSelf);
        Assert.Equal(Vector3.zero, BuyProtoScript._instance.panel_BuyProto6.transform.localScale);
        Assert.Equal(1, PlayerPrefs.GetInt("TUMBLE_PURCHASE"));
        Assert.Equal(total, Coins());
    }

    [Fact]
    public void RestoreAsksTheStoreOnApplePlatformsAndElsewhereOrBeforeInitOnlyLogs()
    {
        LoadStore("Proto5");
        // On an Apple platform, restore goes to the store and logs that it continues; on Linux it
        // only logs that restore is not supported.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Purchaser.Instance.RestorePurchases();
        Assert.Contains("RestorePurchases continuing: True", log.ToString());
        Application.platform = RuntimePlatform.LinuxPlayer;
        Purchaser.Instance.RestorePurchases();
        Assert.Contains("Not supported on this platform. Current = LinuxPlayer", log.ToString());
        // Clearing the static extension provider makes the Purchaser read as uninitialised, so
        // restore only logs its not-initialized failure.
        typeof(Purchaser).GetField("m_StoreExtensionProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Purchaser.Instance.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not initialized.", log.ToString());
    }
}

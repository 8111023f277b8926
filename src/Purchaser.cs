/*
 * Sells in-app products through Unity IAP and applies what they grant to saved game state. Start
 * records the singleton and, when no store controller exists yet, registers five consumable and
 * two non-consumable products and starts asynchronous initialization. OnInitialized keeps the
 * controller and extension provider in static fields, so a later instance skips setup and only
 * refreshes the price labels. Buy buttons check connectivity through GameManager, then
 * BuyProductID starts a purchase whose result comes back in ProcessPurchase or OnPurchaseFailed.
 * ProcessPurchase decrypts the saved coin total, adds the pack amount, saves it encrypted again
 * and refreshes the coin label of whichever scene is active.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

/// <summary>
/// Passed as the listener to UnityPurchasing.Initialize, so every store callback (OnInitialized,
/// OnInitializeFailed, ProcessPurchase, OnPurchaseFailed) arrives on this component.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    #region Var

    /// <summary>
    /// Static so the connection outlives the component and a Purchaser in a later scene can reuse
    /// it; null until OnInitialized assigns it, and Start uses that null to decide whether to
    /// initialize.
    /// </summary>
    private static IStoreController m_StoreController;
    /// <summary>
    /// Assigned together with m_StoreController in OnInitialized; RestorePurchases gets the Apple
    /// extension from it.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Overwritten in Start by whichever Purchaser starts last, so after a scene change it points
    /// to the newest instance.
    /// </summary>
    public static Purchaser Instance;

    // General product identifiers for the consumable, non-consumable, and subscription products.
    // Use these handles in the code to reference which product to purchase. Also use these values
    // when defining the Product Identifiers on the store.

    public static string kProductIDConsumable1 = "com.sytatro.cpack1";
    /// <summary>
    /// Consumables 1 to 5 are coin packs; ProcessPurchase adds 500, 2500, 7500, 10000 and 100000
    /// coins for them in that order.
    /// </summary>
    public static string kProductIDConsumable2 = "com.sytatro.cpack2";
    public static string kProductIDConsumable3 = "com.sytatro.cpack3";
    public static string kProductIDConsumable4 = "com.sytatro.cpack4";
    public static string kProductIDConsumable5 = "com.sytatro.cpack5";

    /// <summary>
    /// A purchase of this product sets the NOADS preference to 1; the second non-consumable sets
    /// TUMBLE_PURCHASE to 1 and closes the buy panel.
    /// </summary>
    public static string kProductIDNonConsumable1 = "com.sytatro.noads";
    public static string kProductIDNonConsumable2 = "com.tumble.buy";

    /// <summary>
    /// Not registered with the builder in InitializePurchasing; only BuySubscription and
    /// ProcessPurchase refer to it.
    /// </summary>
    public static string kProductIDSubscription = "subscription";

    // Apple App Store-specific product identifier for the subscription product.
    private static string kProductNameAppleSubscription = "com.git.ludoswitch";

    // Google Play Store-specific product identifier subscription product.
    private static string kProductNameGooglePlaySubscription = "com.git.ludoswitch";

    #endregion

    #region Start


    /// <summary>
    /// Unity calls this once before the object's first frame. The static controller check means
    /// only the first Purchaser of the session starts store initialization; any later one only
    /// writes prices into its scene's labels.
    /// </summary>
    private void Start()
    {
        // Set before either branch so buttons and other scripts can reach this instance even while
        // initialization is still pending.
        Instance = this;


        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();

        }
        else
        {
            // The controller persists from an earlier initialization, so prices can be read right
            // away without waiting for a callback.
            UpdateIAPButtons();
        }
    }
    #endregion

    #region Init

    /// <summary>
    /// Returns at once when both static references are set. They only become set in OnInitialized,
    /// so a second call made while the first initialization is still pending passes this guard and
    /// builds the catalogue again.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // In this case we just map our SKU onto itself with a specific store.
        builder.AddProduct(kProductIDConsumable1, ProductType.Consumable);
        // Each product is registered under the same identifier on every store; the identifiers
        // must match those defined on the store side, or WithID lookups later find nothing for
        // them.
        builder.AddProduct(kProductIDConsumable2, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumable3, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumable4, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumable5, ProductType.Consumable);


        // Non-consumables stay owned on the store account, which is what lets RestorePurchases
        // bring them back on Apple devices.
        builder.AddProduct(kProductIDNonConsumable1, ProductType.NonConsumable);
        builder.AddProduct(kProductIDNonConsumable2, ProductType.NonConsumable);


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    #endregion

    #region Buttons

    /// <summary>
    /// Reads the localized price text of each registered product from the controller, so
    /// m_StoreController must already be set; it is called only from Start when the controller
    /// exists and from OnInitialized after assigning it.
    /// </summary>
    public void UpdateIAPButtons()
    {

        // Entries are appended in a fixed order, consumables 1 to 5 then non-consumables 1 and 2,
        // so indexes 0 to 6 of price_List line up with those products. Each call appends seven
        // more strings rather than replacing the old ones.
        GameManager.Instance.price_List.Add(m_StoreController.products.WithID(kProductIDConsumable1).metadata.localizedPriceString);
        GameManager.Instance.price_List.Add(m_StoreController.products.WithID(kProductIDConsumable2).metadata.localizedPriceString);
        GameManager.Instance.price_List.Add(m_StoreController.products.WithID(kProductIDConsumable3).metadata.localizedPriceString);
        GameManager.Instance.price_List.Add(m_StoreController.products.WithID(kProductIDConsumable4).metadata.localizedPriceString);
        GameManager.Instance.price_List.Add(m_StoreController.products.WithID(kProductIDConsumable5).metadata.localizedPriceString);
        GameManager.Instance.price_List.Add(m_StoreController.products.WithID(kProductIDNonConsumable1).metadata.localizedPriceString);
        GameManager.Instance.price_List.Add(m_StoreController.products.WithID(kProductIDNonConsumable2).metadata.localizedPriceString);


        // The active scene's name picks which scene singleton gets the labels: MainMenu for Menu1,
        // PlayerController for Proto1 and Proto2, PlayerJuggling for Proto4, player_mode5 for
        // Proto5 and Proto6_Controller for Proto6. In any other scene no label is written, but
        // price_List is still filled and the ready flag still set.
        if (SceneManager.GetActiveScene().name == "Menu1")
        {
            MainMenu._instance.txt_BuyCoins1.text = m_StoreController.products.WithID(kProductIDConsumable1).metadata.localizedPriceString;
            MainMenu._instance.txt_BuyCoins2.text = m_StoreController.products.WithID(kProductIDConsumable2).metadata.localizedPriceString;
            MainMenu._instance.txt_BuyCoins3.text = m_StoreController.products.WithID(kProductIDConsumable3).metadata.localizedPriceString;
            MainMenu._instance.txt_BuyCoins4.text = m_StoreController.products.WithID(kProductIDConsumable4).metadata.localizedPriceString;
            MainMenu._instance.txt_BuyCoins5.text = m_StoreController.products.WithID(kProductIDConsumable5).metadata.localizedPriceString;

            MainMenu._instance.txt_NoAds6.text = m_StoreController.products.WithID(kProductIDNonConsumable1).metadata.localizedPriceString;

            // Every branch also writes the second non-consumable's price into BuyProtoScript's
            // label, so a BuyProtoScript instance has to be present in each listed scene.
            BuyProtoScript._instance.txt_BuyMoney.text = m_StoreController.products.WithID(kProductIDNonConsumable2).metadata.localizedPriceString;
        }

        else if (SceneManager.GetActiveScene().name == "Proto1" || SceneManager.GetActiveScene().name == "Proto2")
        {

            PlayerController.instance.txt_BuyCoins1.text = m_StoreController.products.WithID(kProductIDConsumable1).metadata.localizedPriceString;
            PlayerController.instance.txt_BuyCoins2.text = m_StoreController.products.WithID(kProductIDConsumable2).metadata.localizedPriceString;
            PlayerController.instance.txt_BuyCoins3.text = m_StoreController.products.WithID(kProductIDConsumable3).metadata.localizedPriceString;
            PlayerController.instance.txt_BuyCoins4.text = m_StoreController.products.WithID(kProductIDConsumable4).metadata.localizedPriceString;
            PlayerController.instance.txt_BuyCoins5.text = m_StoreController.products.WithID(kProductIDConsumable5).metadata.localizedPriceString;

            PlayerController.instance.txt_NoAds6.text = m_StoreController.products.WithID(kProductIDNonConsumable1).metadata.localizedPriceString;
            BuyProtoScript._instance.txt_BuyMoney.text = m_StoreController.products.WithID(kProductIDNonConsumable2).metadata.localizedPriceString;
        }

        else if (SceneManager.GetActiveScene().name == "Proto4")
        {

            PlayerJuggling._instance.txt_BuyCoins1.text = m_StoreController.products.WithID(kProductIDConsumable1).metadata.localizedPriceString;
            PlayerJuggling._instance.txt_BuyCoins2.text = m_StoreController.products.WithID(kProductIDConsumable2).metadata.localizedPriceString;
            PlayerJuggling._instance.txt_BuyCoins3.text = m_StoreController.products.WithID(kProductIDConsumable3).metadata.localizedPriceString;
            PlayerJuggling._instance.txt_BuyCoins4.text = m_StoreController.products.WithID(kProductIDConsumable4).metadata.localizedPriceString;
            PlayerJuggling._instance.txt_BuyCoins5.text = m_StoreController.products.WithID(kProductIDConsumable5).metadata.localizedPriceString;

            PlayerJuggling._instance.txt_NoAds6.text = m_StoreController.products.WithID(kProductIDNonConsumable1).metadata.localizedPriceString;
            BuyProtoScript._instance.txt_BuyMoney.text = m_StoreController.products.WithID(kProductIDNonConsumable2).metadata.localizedPriceString;

        }

        else if (SceneManager.GetActiveScene().name == "Proto5")
        {
            player_mode5.Instance.txt_BuyCoins1.text = m_StoreController.products.WithID(kProductIDConsumable1).metadata.localizedPriceString;
            player_mode5.Instance.txt_BuyCoins2.text = m_StoreController.products.WithID(kProductIDConsumable2).metadata.localizedPriceString;
            player_mode5.Instance.txt_BuyCoins3.text = m_StoreController.products.WithID(kProductIDConsumable3).metadata.localizedPriceString;
            player_mode5.Instance.txt_BuyCoins4.text = m_StoreController.products.WithID(kProductIDConsumable4).metadata.localizedPriceString;
            player_mode5.Instance.txt_BuyCoins5.text = m_StoreController.products.WithID(kProductIDConsumable5).metadata.localizedPriceString;

            player_mode5.Instance.txt_NoAds6.text = m_StoreController.products.WithID(kProductIDNonConsumable1).metadata.localizedPriceString;
            BuyProtoScript._instance.txt_BuyMoney.text = m_StoreController.products.WithID(kProductIDNonConsumable2).metadata.localizedPriceString;

        }
        else if (SceneManager.GetActiveScene().name == "Proto6")
        {
            Proto6_Controller._instance.txt_BuyCoins1.text = m_StoreController.products.WithID(kProductIDConsumable1).metadata.localizedPriceString;
            Proto6_Controller._instance.txt_BuyCoins2.text = m_StoreController.products.WithID(kProductIDConsumable2).metadata.localizedPriceString;
            Proto6_Controller._instance.txt_BuyCoins3.text = m_StoreController.products.WithID(kProductIDConsumable3).metadata.localizedPriceString;
            Proto6_Controller._instance.txt_BuyCoins4.text = m_StoreController.products.WithID(kProductIDConsumable4).metadata.localizedPriceString;
            Proto6_Controller._instance.txt_BuyCoins5.text = m_StoreController.products.WithID(kProductIDConsumable5).metadata.localizedPriceString;

            Proto6_Controller._instance.txt_NoAds6.text = m_StoreController.products.WithID(kProductIDNonConsumable1).metadata.localizedPriceString;
            BuyProtoScript._instance.txt_BuyMoney.text = m_StoreController.products.WithID(kProductIDNonConsumable2).metadata.localizedPriceString;

        }


        // Set last, after price_List is filled, so whoever checks this flag can read the seven
        // prices.
        GameManager.Instance.b_IAP_Init_Done = true;
    }

    #endregion

    #region IF INIT

    /// <summary>
    /// Both references are assigned together in OnInitialized, so checking both only matters if one
    /// is ever cleared on its own.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    #endregion

    #region Button Trigger

    /// <summary>
    /// Each coin-pack and non-consumable handler follows the same pattern: with a connection it
    /// hands its product identifier to BuyProductID, otherwise it opens ButtonHandler's internet
    /// prompt and never contacts the store.
    /// </summary>
    public void BuyConsumable1()
    {

      if (GameManager.Instance.IsInternetAvailable())
        {
            BuyProductID(kProductIDConsumable1);
        }
      else
        {
            ButtonHandler._instance.OnOpenInternet();
        }
    }

    public void BuyConsumable2()
    {
        if (GameManager.Instance.IsInternetAvailable())
        {
            BuyProductID(kProductIDConsumable2);
        }
        else
        {
            ButtonHandler._instance.OnOpenInternet();
        }
    }

    public void BuyConsumable3()
    {
        if (GameManager.Instance.IsInternetAvailable())
        {
            BuyProductID(kProductIDConsumable3);
        }
        else
        {
            ButtonHandler._instance.OnOpenInternet();
        }
    }

    public void BuyConsumable4()
    {
        if (GameManager.Instance.IsInternetAvailable())
        {
            BuyProductID(kProductIDConsumable4);
        }
        else
        {
            ButtonHandler._instance.OnOpenInternet();
        }
    }

    public void BuyConsumable5()
    {
        if (GameManager.Instance.IsInternetAvailable())
        {
            BuyProductID(kProductIDConsumable5);
        }
        else
        {
            ButtonHandler._instance.OnOpenInternet();
        }
    }

    public void BuyNonConsumable1()
    {
        if (GameManager.Instance.IsInternetAvailable())
        {
            BuyProductID(kProductIDNonConsumable1);
        }
        else
        {
            ButtonHandler._instance.OnOpenInternet();
        }


    }


    public void BuyNonConsumable2()
    {
        if (GameManager.Instance.IsInternetAvailable())
        {
            BuyProductID(kProductIDNonConsumable2);
        }
        else
        {
            ButtonHandler._instance.OnOpenInternet();
        }


    }




    /// <summary>
    /// Unlike the other handlers, this one returns silently when offline and shows no internet
    /// prompt.
    /// </summary>
    public void BuySubscription()
    {
        if (GameManager.Instance.IsInternetAvailable())
        {
            BuyProductID(kProductIDSubscription);
        }
    }
    #endregion

    #region Buy_Fn

    /// <summary>
    /// Starts a purchase only when the store is initialized and the product was found and is marked
    /// available. In the other two cases nothing happens apart from a log line shown in debug mode,
    /// so the player gets no feedback from this method.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // Logging here and in the failure branches depends on GameManager's b_Debug flag.
                if (GameManager.Instance.b_Debug)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                }
                // Asynchronous: the outcome is delivered later to ProcessPurchase on success or to
                // OnPurchaseFailed on failure or cancellation.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation
                if (GameManager.Instance.b_Debug)
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retry initialization.
            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
    }
    #endregion

    #region Restore Purchase

    /// <summary>
    /// Restoring works only after initialization and only on iPhone or macOS players; elsewhere it
    /// just logs. Restored items are not handled here but are replayed through ProcessPurchase,
    /// which sets the NOADS or TUMBLE_PURCHASE flags again.
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
            }

            // Stops before touching m_StoreExtensionProvider, which is still null when not
            // initialized.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("RestorePurchases started ...");
            }

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                if (GameManager.Instance.b_Debug)
                {
                    // The bool only reports whether the restore request itself finished; each
                    // restored product has already arrived through ProcessPurchase, so a true
                    // result with no earlier purchase messages means nothing was restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                }
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            if (GameManager.Instance.b_Debug)
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }
    }

    #endregion

    #region Interface_Func


    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {

        
        
        // Called by Unity IAP once initialization started in InitializePurchasing succeeds.
        if (GameManager.Instance.b_Debug)
        {
            Debug.Log("OnInitialized: PASS");
        }

        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        // Both references are stored before UpdateIAPButtons runs, because it reads prices from
        // m_StoreController and IsInitialized needs both to be set.
        m_StoreExtensionProvider = extensions;


        // First point at which prices are known in a session, so the labels of the scene active at
        // that moment are filled here.
        UpdateIAPButtons();


    }


    /// <summary>
    /// Only logs the reason. The static references stay null, so buy and restore calls keep logging
    /// "Not initialized", and the next Purchaser to run Start sees a null controller and tries to
    /// initialize again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        
        if (GameManager.Instance.b_Debug)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }
    }




    /// <summary>
    /// Compares the purchased identifier with each known identifier using ordinal, case-sensitive
    /// equality and applies the first match. It returns Complete for every path, the unrecognized
    /// one included, so the store marks each transaction as finished and does not deliver it again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable1, StringComparison.Ordinal))
        {

            // The coin total is stored as an encrypted string: it is decrypted to a long,
            // increased by 500 and saved encrypted again. For example a saved total of 1200
            // becomes 1700.
            PlayerPrefs.SetString("TOTALCOINS", EncryptionScript.EncryptionInt64((DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))) + 500));

            // Same scene dispatch as UpdateIAPButtons; each label shows the value read back from
            // the just-saved preference, so it matches what is stored. In Menu1 both the shop and
            // main-menu coin labels are refreshed.
            if (SceneManager.GetActiveScene().name == "Menu1")
            {
                MainMenu._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
                MainMenu._instance.txt_PlayerCoinsMainMenu.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto1" || SceneManager.GetActiveScene().name == "Proto2")
            {
               PlayerController.instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
             
            }

            else if (SceneManager.GetActiveScene().name == "Proto4")
            {
                PlayerJuggling._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();

            }

            else if (SceneManager.GetActiveScene().name == "Proto5")
            {
                player_mode5.Instance.txt_PlayerCoins .text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto6")
            {
                Proto6_Controller._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }



            if (GameManager.Instance.b_Debug)
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
          
        }

        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable2, StringComparison.Ordinal))
        {

            // Same read, add and save steps as the first pack, adding 2500: a total of 1200
            // becomes 3700.
            PlayerPrefs.SetString("TOTALCOINS", EncryptionScript.EncryptionInt64((DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))) + 2500));
            if (SceneManager.GetActiveScene().name == "Menu1")
            {
                MainMenu._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
                MainMenu._instance.txt_PlayerCoinsMainMenu.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto1" || SceneManager.GetActiveScene().name == "Proto2")
            {
                PlayerController.instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            
            }

            else if (SceneManager.GetActiveScene().name == "Proto4")
            {
                PlayerJuggling._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();

            }
            else if (SceneManager.GetActiveScene().name == "Proto5")
            {
                player_mode5.Instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto6")
            {
                Proto6_Controller._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            // From this pack on, the success log is written whether or not b_Debug is set.
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }

       else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable3, StringComparison.Ordinal))
        {

            // Adds 7500 coins, so a total of 1200 becomes 8700.
            PlayerPrefs.SetString("TOTALCOINS", EncryptionScript.EncryptionInt64((DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))) + 7500));
            if (SceneManager.GetActiveScene().name == "Menu1")
            {
                MainMenu._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
                MainMenu._instance.txt_PlayerCoinsMainMenu.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto1" || SceneManager.GetActiveScene().name == "Proto2")
            {
                PlayerController.instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
          
            }

            else if (SceneManager.GetActiveScene().name == "Proto4")
            {
                PlayerJuggling._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();

            }
            else if (SceneManager.GetActiveScene().name == "Proto5")
            {
                player_mode5.Instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto6")
            {
                Proto6_Controller._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }


        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable4, StringComparison.Ordinal))
        {

            // Adds 10000 coins, so a total of 1200 becomes 11200.
            PlayerPrefs.SetString("TOTALCOINS", EncryptionScript.EncryptionInt64(DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS")) + 10000));
            if (SceneManager.GetActiveScene().name == "Menu1")
            {
                MainMenu._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
                MainMenu._instance.txt_PlayerCoinsMainMenu.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto1" || SceneManager.GetActiveScene().name == "Proto2")
            {
                PlayerController.instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            
            }

            else if (SceneManager.GetActiveScene().name == "Proto4")
            {
                PlayerJuggling._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();

            }
            else if (SceneManager.GetActiveScene().name == "Proto5")
            {
                player_mode5.Instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto6")
            {
                Proto6_Controller._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }


        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable5, StringComparison.Ordinal))
        {

            // Adds 100000 coins, so a total of 1200 becomes 101200.
            PlayerPrefs.SetString("TOTALCOINS", EncryptionScript.EncryptionInt64((DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))) + 100000));
            if (SceneManager.GetActiveScene().name == "Menu1")
            {
                MainMenu._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
                MainMenu._instance.txt_PlayerCoinsMainMenu.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto1" || SceneManager.GetActiveScene().name == "Proto2")
            {
                PlayerController.instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto4")
            {
                PlayerJuggling._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();

            }

            else if (SceneManager.GetActiveScene().name == "Proto5")
            {
                player_mode5.Instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }

            else if (SceneManager.GetActiveScene().name == "Proto6")
            {
                Proto6_Controller._instance.txt_PlayerCoins.text = (DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"))).ToString();
            }
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable1, StringComparison.Ordinal))
        {
            // Only the preference is written here; no label or scene object changes when this item
            // is bought.
            PlayerPrefs.SetInt("NOADS", 1);//1 if no ads
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }


        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable2, StringComparison.Ordinal))
        {
            // Reaches MainMenu and BuyProtoScript through their static instances whatever scene is
            // active, so both have to exist when this product is processed, including when it is
            // replayed by a restore.
            MainMenu._instance.lock_Panel.SetActive(false);
            // DOTween shrinks the buy panel to zero scale over 0.3 seconds with a back-in ease.
            BuyProtoScript._instance.panel_BuyProto6.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack);
            // Saved as 1 so the purchase is kept across sessions.
            PlayerPrefs.SetInt("TUMBLE_PURCHASE", 1);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // Unknown identifiers are only logged and grant nothing, yet still fall through to the
            // Complete result below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }



        // Complete tells Unity IAP the purchase is fully handled, so it is not kept pending or
        // delivered again later.
        return PurchaseProcessingResult.Complete;

    }


    /// <summary>
    /// Only logs the store-specific identifier and the reason; no coins, flags or labels change
    /// when a purchase fails or is cancelled.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }





    #endregion
}

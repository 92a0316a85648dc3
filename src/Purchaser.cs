using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;


// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    [XLua.CSharpCallLua]
    public interface Ipurchaser
    {
        List<List<string>> getConsumableConfig();

        List<List<string>> getNonConsumableConfig();

        void processPurchaser(string id);

        void onPurchaseFailed(string id, string reason);
    } 

    /// <summary>
    /// This is static, so the store connection outlives this component. Start initializes only
    /// while it is null, so a later Purchaser reuses it.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public static Purchaser instance;
 
	void Awake()
	{
		// Holds the most recently awakened Purchaser.
		instance = this;

	}

    void Start()
    {


        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Lua's require loads the module once per environment, so later calls only fetch the global
    /// table again.
    /// </summary>
    Ipurchaser getTmpIpurchaser()
    {
        XLua.LuaEnv luaenv = LuaEnvMgr.get_instance();
        luaenv.DoString("require('purchaser')");
        Ipurchaser moudle = luaenv.Global.Get<Ipurchaser>("purchaser");
        return moudle;
    }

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

        // Each config row must hold exactly two strings: [0] the general product id and [1] the
        // Google Play store id. Rows of any other length are logged and skipped.
        Ipurchaser tmpClr=getTmpIpurchaser();
        List<List<string>> tmpConsumableCfg = tmpClr.getConsumableConfig();
        List<List<string>> tmpNonConsumableCfg = tmpClr.getNonConsumableConfig();

        if (tmpConsumableCfg.Count > 0)
        {
            foreach (List<string> tmpConsumeItem in tmpConsumableCfg)
            {
                if (tmpConsumeItem.Count != 2)
                {
                    Debug.Log("tmpConsumeItem error " + tmpConsumeItem);
                    continue;
                }

                builder.AddProduct(tmpConsumeItem[0], ProductType.Consumable, new IDs
                      {  
                         { tmpConsumeItem[1], GooglePlay.Name },
                      });

            }
        }

        if (tmpNonConsumableCfg.Count > 0)
        {
            foreach (List<string> tmpNonConsumeItem in tmpNonConsumableCfg)
            {
                if (tmpNonConsumeItem.Count != 2)
                {
                    Debug.Log("tmpNonConsumeItem error " + tmpNonConsumeItem);
                    continue;
                }

                builder.AddProduct(tmpNonConsumeItem[0], ProductType.NonConsumable, new IDs
                      {  
                         { tmpNonConsumeItem[1], GooglePlay.Name },
                      });

            }
        }


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);


    }


    /// <summary>
    /// Both references are assigned only in OnInitialized, so this stays false until the store
    /// reports success.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try{
        // The try covers lookup and InitiatePurchase. Any exception is only logged, and the caller
        // gets no signal of failure.
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);



            // If the look up found a product for this device's store and that product is ready to be sold ... 

            if (product != null && product.availableToPurchase)
            {
                    
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));//购买的物品信息
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);

            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }}catch (System.Exception  e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }



    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    // --- IStoreListener


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Both references stay null here, so later buys and restores log "Not initialized". Nothing in
    /// this class retries.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Every purchase, including restored ones, reaches Lua keyed by the general id from config
    /// column [0]. Complete is returned only after processPurchaser returns. It tells Unity
    /// Purchasing the transaction is finished, so the purchase is not delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Ipurchaser tmpClr = getTmpIpurchaser();

        tmpClr.processPurchaser(args.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        // Unlike ProcessPurchase, this passes storeSpecificId, which on Google Play is the id from
        // config column [1]. Lua therefore sees a different kind of id here.
        Ipurchaser tmpClr = getTmpIpurchaser();

        tmpClr.onPurchaseFailed(product.definition.storeSpecificId, failureReason.ToString());
    }
}

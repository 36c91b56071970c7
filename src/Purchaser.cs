using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Purchasing;

using UnityEngine.UI;

[System.Serializable]

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// This field is static, so the controller survives scene loads and is shared with any later
    /// Purchaser. Start skips initialization once it is set.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
	int compra = 0;

	//colocar en la base de datos la clave publica de android y apple sólo hay que añadirlo a la lista
	public List<string> misListos;

	int usado;

	private static Purchaser instance;
	public string lalola;
	public GestorCosas miGestor;

	//declara si se está comprando 
	bool compras = false;

	//declara si se están restaurando que se borren las variables para comprarlos otra vez
	public bool restaurando;

	private SwipeCS3D miSwipe;

	public static Purchaser Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Keeps one Purchaser across scenes. A later copy destroys itself before DontDestroyOnLoad, so
	/// only the first instance persists. "TutoIntro" is read even by a copy that is about to be
	/// destroyed.
	/// </summary>
	void Awake()
	{
		usado= PlayerPrefs.GetInt("TutoIntro");

		if (instance != null && instance != this) 
		{
			Destroy (gameObject);
			return;
		} else 
		{
			instance = this;
		}
		DontDestroyOnLoad (gameObject);
	}

        // funcion para instanciar el gestor una vez se carga la escena index esperamos 0.8 segundos
	IEnumerator Localizalos()
		{
		// The "Gestor" lookup runs only when TutoIntro is 1. Otherwise miGestor keeps whatever
		// value it already had.
		yield return new WaitForSeconds(0.8f);
		if(usado==1){
				miGestor = GameObject.Find ("Gestor").GetComponent<GestorCosas>();
				}
		}

		//cuando se carga la escena index
	void OnLevelWasLoaded(int level)
		{
		// level is the build index, so this reacts only to the scene at index 1 in the build list.
		if(level==1)
			{

			StartCoroutine(Localizalos());
			}
		}

    // Use this for initialization
	void Start()
	{
		//si estamos restaurando borramos las compras realizadas
		if (restaurando) {
			// DeleteAll wipes every saved key, including "Comprados", "TutoIntro" and
			// "PlayerActual". "Comprados" is read afterwards, so compra then starts at 0.
			PlayerPrefs.DeleteAll();
		}
		//si no estamos comprando por defecto está a falso que no está comprando
		compras = false;
		//recuperamos del saved si estamos comprando por el método de ayudar
		compra= PlayerPrefs.GetInt("Comprados");

        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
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

		// The Google Play key comes from lalola and must be set in the inspector before Start
		// calls this method.
		builder.Configure<IGooglePlayConfiguration> ().SetPublicKey (lalola);

 		// Every id in misListos is registered as non-consumable. Any id passed to BuyProductID
 		// must appear here, or WithID returns no product and the purchase reports FAIL.
 		foreach(var item in misListos){
            builder.AddProduct(item, ProductType.NonConsumable);
			}

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
	{
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	//si está comprando un pj marcamos que se está comprando y llamamos el método buyProductID pasando el nombre del pj
	public void BuyNonConsumable(string mypj)
	{
		// compras stays true after this call and only Start resets it, so later BuyProductID and
		// StopAviso calls keep driving the hero notice.
		compras = true;
		BuyProductID(mypj);

		StartCoroutine(StopAviso());
	}


	public void BuyConsumable()
	{
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
		compras = true;
		// "50kGemas" goes through the same lookup, so it must be listed in misListos, which
		// registers every entry as non-consumable.
		BuyProductID("50kGemas");
		StartCoroutine(StopAviso());
	}


	//desde buyNonconsumable llega el nombre del producto
	//si está en compras también muestra el avisopj para ver si se ha comprando correctamente o ha dado error
	void BuyProductID(string productId)
	{
		// This line runs outside the try block, so miGestor must already be assigned whenever
		// compras is true.
		if(compras){miGestor.ActAvisoPj (true);}

		try
        {
			// If Purchasing has been initialized ...
			if (IsInitialized())
			{
				// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
				Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
				{
                    if(compras){
						miGestor.txCompraPj.text = "Purchasing hero "+product.definition.id;}
						Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
						m_StoreController.InitiatePurchase(product);

				}
				// Otherwise ...
				else
				{
                    if(compras){
						miGestor.txCompraPj.text = "Purchasing FAIL!!";}
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			// Otherwise ...
			else
			{
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
                if(compras){
				miGestor.txCompraPj.text = "Purchasing FAIL!!";}
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		}
		// Complete the unexpected exception handling ...
		catch (Exception e)
		{
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}


	// Restore purchases previously made by this customer. 
	public void RestorePurchases()
	{
        // miGestor must be assigned before a restore, because every branch below writes to its
        // txRestoSet text.
        miGestor.ActAvisoSet(true);

        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
			miGestor.txRestoSet.text = "Purchasing FAIL!!";
            return;
        }

        // If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");
			miGestor.txRestoSet.text = "RestorePurchases started ...";

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
		miGestor.txRestoSet.text = "Restore continuing: " + result + "If no further messages, no purchases availables!";
			});
		}
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			miGestor.txRestoSet.text = "RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform;
        }
	}


    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	/// <summary>
	/// Every delivered purchase, including restored ones, raises "Comprados" by one and is returned
	/// as Complete, so the store treats it as finished. "GesSwipePJ" must exist in the open scene
	/// when this runs. Example: with Comprados at 2, a "minepack" delivery sets it to 3 and
	/// MinePack to 1.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{

		if (args.purchasedProduct.definition.id == "minepack")
		{
			miSwipe = GameObject.Find ("GesSwipePJ").GetComponent<SwipeCS3D> ();
			miSwipe.LiberaPack (true, "minepack");
			compra ++;
			PlayerPrefs.SetInt ("Comprados", compra);
			PlayerPrefs.SetInt ("MinePack", 1);
		}

		if (args.purchasedProduct.definition.id == "starspack"){
			miSwipe = GameObject.Find ("GesSwipePJ").GetComponent<SwipeCS3D> ();
			miSwipe.LiberaPack (true, "starspack");
			compra ++;
			PlayerPrefs.SetInt ("Comprados", compra);
			PlayerPrefs.SetInt ("StarsPack", 1);
		}

		// Ids other than the two packs unlock through Libera. The three checks exclude each other,
		// so one delivery is counted once.
		if (args.purchasedProduct.definition.id != null && args.purchasedProduct.definition.id != "minepack" && args.purchasedProduct.definition.id != "starspack") {
			miSwipe = GameObject.Find ("GesSwipePJ").GetComponent<SwipeCS3D> ();
			miSwipe.Libera (true);
			compra ++;
			PlayerPrefs.SetInt ("Comprados", compra);		
		}

        return PurchaseProcessingResult.Complete;
	}

	//ponemos a false el aviso de compra no de comprado    
	IEnumerator StopAviso(){

		// After two seconds the settings notice is hidden, and the hero notice is hidden too when
		// compras is true.
		yield return new WaitForSeconds(2f);
		
		miGestor.ActAvisoSet(false);
		if(compras){miGestor.ActAvisoPj (false);}
	}


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}

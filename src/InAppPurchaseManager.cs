/*
 * Wraps Unity IAP in a persistent singleton. Start registers each configured product ID with its
 * consumable or non-consumable type and initializes purchasing, and the store controller and
 * extensions are kept in static fields once initialization succeeds. BuyProduct starts a purchase
 * only after initialization and only for a product the store reports as available. ProcessPurchase
 * records the purchased ID, raises PurchaseSucessFull so listeners can read it through
 * getBuyingId, and completes the transaction immediately. Restoring is attempted only on iPhone
 * and macOS players.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using System;
using DG.Tweening;

public class InAppPurchaseManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static so the initialized state outlives this instance; Start skips initialization when it
	/// is already set.
	/// </summary>
	private static IStoreController m_StoreController;
	// The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider;
	// The store-specific Purchasing subsystems.

	private InAppHandler inAppHandler;

	[Header("** Enter your InApps Here **")]
	public List<InAppHandler> currentInApps = new List<InAppHandler> ();

	/// <summary>
	/// Last purchased product ID; set before PurchaseSucessFull is raised so handlers read the
	/// current value.
	/// </summary>
	private string
		buyingID;

	public delegate void onPurchaseSucessFull ();

	public static event onPurchaseSucessFull PurchaseSucessFull;

	public static InAppPurchaseManager inAppManager;

	void Awake ()
	{
		if (inAppManager == null) {
			inAppManager = this;
		} else {
			Destroy (this.gameObject);
		}		

		DontDestroyOnLoad (this.gameObject);
	}

	void Start ()
	{
		if (m_StoreController == null) {
			InitializePurchasing ();
		}
	}

	[Serializable]
	public class InAppHandler
	{
		[Header("** Name your In-App Description **")]
		[Tooltip("Place your In-App Description here do not place your In-App Id here.")]
		public string
			inAppName;

		[Header("** Your In-App Id **")]
		[Tooltip("Place only your In-App Id here.")]
		public string
			inAppID;

		[Header("** Select your In-App Id type **")]
		[Tooltip("Consumable = Pay everytime i.e. Buying Coins or Coin Packs\nNonConsumable = Pay once i.e. Remove Ads or Unlock Everything")]
		public InAppTypes inAppTypes;

		public enum InAppTypes
		{
			Consumable,
			NonConsumable
		}
	}

	/// <summary>
	/// Initialization is asynchronous: the outcome arrives later through OnInitialized or
	/// OnInitializeFailed.
	/// </summary>
	public void InitializePurchasing ()
	{
		if (IsInitialized ()) {
			return;
		}

		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		for (int i = 0; i < currentInApps.Count; i++) {
			if (currentInApps [i].inAppTypes == InAppHandler.InAppTypes.Consumable) {
				builder.AddProduct (currentInApps [i].inAppID, ProductType.Consumable);
			} else if (currentInApps [i].inAppTypes == InAppHandler.InAppTypes.NonConsumable) {
				builder.AddProduct (currentInApps [i].inAppID, ProductType.NonConsumable);
			}
		}

		UnityPurchasing.Initialize (this, builder);
	}

	private bool IsInitialized ()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyProduct (string id)
	{
		BuyProductID (id);
	}

	/// <summary>
	/// A null product or one not available to purchase is only logged, and no event is raised.
	/// </summary>
	void BuyProductID (string productId)
	{
		// If Purchasing has been initialized ...

		if (IsInitialized ()) {
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID (productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase) {
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase (product);
			} else {
				// Otherwise ...
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		} else {
			// ... report the fact Purchasing has not succeeded initializing yet.
			Debug.Log ("BuyProductID FAIL. Not initialized.");
		}
	}

	/// <summary>
	/// The callback's result only reports that the restore request ended; restored purchases are
	/// delivered through ProcessPurchase.
	/// </summary>
	public void RestorePurchases ()
	{
		if (!IsInitialized ()) {
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log ("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();

			apple.RestoreTransactions ((bool result) => {
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});

		} else {
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log ("OnInitialized: PASS");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Returning Complete tells Unity IAP the purchase is finished, so it is not delivered again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		setBuyingId (args.purchasedProduct.definition.id);
		PurchaseSucessFull ();

		return PurchaseProcessingResult.Complete;
	}

	public string getBuyingId ()
	{
		return
			buyingID;
	}

	void setBuyingId (string id)
	{
		buyingID = id;
	}

	/// <summary>
	/// Failures are only logged; PurchaseSucessFull listeners are not notified.
	/// </summary>
	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
			product.definition.storeSpecificId, failureReason));
	}
}

/*
 * While enabled, listens to InAppPurchaseManager.PurchaseSucessFull and adds 100 to the number
 * parsed from coinstext on each purchase; OnDisable removes the handler.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class StoreHandlerScript : MonoBehaviour {

	 public Text coinstext;

	void OnEnable()
	{
		InAppPurchaseManager.PurchaseSucessFull += coinsPurchased;
	}

	void OnDisable()
	{
		InAppPurchaseManager.PurchaseSucessFull -= coinsPurchased;
	}
	// Use this for initialization
	void Start () {
		
	}

	void coinsPurchased()
	{
		 int coins = int.Parse(coinstext.text);
		coins = coins + 100;
		coinstext.text = coins.ToString ();
	} 
}

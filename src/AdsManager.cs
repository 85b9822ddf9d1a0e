/*
 * Keeps one persistent controller for ads, analytics events, store and social links, and the
 * first-run terms consent. Awake keeps a single static instance. Start picks the ad unit IDs and
 * then initializes AdMob interstitials, Unity Ads and Chartboost caching. showAd tries a loaded
 * AdMob interstitial first, then Unity Ads, then Chartboost, and asks for a new AdMob interstitial
 * after each attempt. Rewarded Unity videos report completion through the static rewardedCompleted
 * event. While the TC_Consent preference is 0, a location-based country lookup decides whether to
 * show a terms dialog, and losing app focus repeats that lookup once the dialog has been used.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using admob = GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Analytics;

public class AdsManager : MonoBehaviour
{
	[Header("*** Game Essentials ***")]
	public string productName;
	public string packageName;
	public string currentVersion;

	[Header("*** Android Ad ID's ***")]
	public string adMobInterstitialAdIdAnd;
	public string unityAdIDAnd;

	[Header("*** iOS Ad ID's ***")]
	public string adMobInterstitialAdIdIOS;
	public string unityAdIDIOS;

	private string adMobInterstitialAdId;
	private string unityAdID;

	[Header("** Other Information **")]
	[Header("More Apps Link Info.")]
	[SerializeField]
	private string[] moreAppsLinks;
	/// <summary>
	/// Set by moreAppsLink and returned by it; it keeps the last matched entry, so it stays null
	/// until an account other than None has been matched.
	/// </summary>
	private string finalLauchLink;

	/// <summary>
	/// Chooses the index used in moreAppsLinks and privacyLinks, and the two arrays use different
	/// orders: DorteTix reads moreAppsLinks[4] but privacyLinks[0]. Both arrays need at least eight
	/// entries for every account to resolve.
	/// </summary>
	public launchingAccountName launch_AccountName;
	public enum launchingAccountName
	{
		None,
		RenriZo,
		MelraLix,
		IxreVo,
		PriroNia,
		DorteTix,
		VelteLin,
		SelriNor,
		BribeLio,
	};

	[Header("Rate Us Link")]
	[SerializeField]
	private string rateAppsLink;

	[Header("Google Plus Link")]
	[SerializeField]
	private string gPlusLink;

	[Header("Facebook Link")]
	[SerializeField]
	private string fbLink;

	[Header("Privacy Links Info.")]
	[SerializeField]
	private string[] privacyLinks;

	[SerializeField]
	private string privacyLink;

	[Header("-- Testing Mode --")]
	[SerializeField]
	private bool testingMode;

	private bool Initialized = false;
	/// <summary>
	/// Mirrors the AdsRemoved preference: loaded in initAds, set by removeAds and checked by
	/// showAd.
	/// </summary>
	private bool adsRemoved = false;

	private InterstitialAd interstitial;
	private InterstitialAd interstitialRewarded;
	private AdRequest  interstitialRequest;
	private AdRequest rewardedRequest;
	private admob::RewardBasedVideoAd rewardBasedVideo;
	private bool facebookInterstitialAdLoaded = false;

	int backMenuShowingCount = 0;
	int bacToMMShowingCount = 0;
	int settingShowingCount = 0;
	int pauseMenuShowingCount = 0;
	int failCompleteShowingCount = 0;

	public static AdsManager adsManager;

	/// <summary>
	/// Set when either terms dialog button is used; OnApplicationFocus repeats the consent lookup
	/// only while this is true.
	/// </summary>
	public bool isonce;

	/// <summary>
	/// Matched by exact, case-sensitive string equality in CallTermsAndCondition, so it holds full
	/// names plus three- and two-letter codes; a value such as "germany" or "Deutschland" counts as
	/// non-EU.
	/// </summary>
	private List<string> EUlist = new List<string>(){ "Austria", "AUT", "AT",
		"Belgium", "BEL", "BE",
		"Bulgaria", "BGR", "BG",
		"Croatia", "HRV", "HR",
		"Republic of Cyprus", "CYP", "CY",
		"Cyprus", "Czech Republic", "CZE", "CZ",
		"Denmark", "DNK", "DK",
		"Estonia", "EST", "EE",
		"Finland", "FIN", "FI",
		"France", "FRA", "FR",
		"Germany", "DEU", "DE",
		"Greece", "GRC", "GR",
		"Hungary", "HUN", "HU",
		"Ireland", "IRL", "IE",
		"Italy", "ITA", "IT",
		"Latvia", "LVA", "LV",
		"Lithuania", "LTU", "LT",
		"Luxembourg", "LUX", "LU",
		"Malta", "MLT", "MT",
		"Netherlands", "NLD", "NL",
		"Poland", "POL", "PL",
		"Portugal", "PRT", "PT",
		"Romania", "ROU", "RO",
		"Slovakia", "SVK", "SK",
		"Slovenia", "SVN", "SI",
		"Spain", "ESP", "ES",
		"Sweden", "SWE", "SE",
		"UK", "GBR", "GB",
		"Great Britan", "England", "United Kingdom"};

	public delegate void onRewardedVideoViewedSuccessfull ();
	/// <summary>
	/// Raised only from HandleShowResult, when a Unity rewarded video finishes.
	/// </summary>
	public static event onRewardedVideoViewedSuccessfull rewardedCompleted;

	void Awake ()
	{
		if (adsManager == null) {
			adsManager = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			// Destroy takes effect after the current frame, so the lines below still run on a
			// duplicate instance.
			Destroy (this.gameObject);
		}
		//Set Sleep Timer
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// A missing TC_Consent key reads as 0, so the lookup starts on every launch until consent
		// is stored as 1.
		if (PlayerPrefs.GetInt ("TC_Consent", 0) == 0) {
			callTermsAndCondition ();
		}
	}

	void Start ()
	{
		// Must come before initAds, which builds the InterstitialAd and initializes Unity Ads with
		// the IDs chosen here.
		initAdsIDs ();
		initAds ();
	}

	/// <summary>
	/// Copies the Android IDs into the active fields only when testingMode is off; the iOS fields
	/// are not read here.
	/// </summary>
	void initAdsIDs ()
	{
		if (!testingMode) {
			adMobInterstitialAdId = adMobInterstitialAdIdAnd;
			unityAdID = unityAdIDAnd;
		}
	}

	public void showChartboost ()
	{
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.HomeScreen);
	}

	/// <summary>
	/// Rebuilds rateAppsLink as the store details link for packageName, replacing any value set in
	/// the inspector.
	/// </summary>
	void initAds ()
	{
		Initialized = true;
		if (PlayerPrefs.GetInt ("AdsRemoved", 0) == 1) {
			adsRemoved = true;
		}
		interstitial = new InterstitialAd (adMobInterstitialAdId);

		Advertisement.Initialize (unityAdID, testingMode);
		rateAppsLink = "https://play.google.com/store/apps/details?id=" + packageName;
		requestAdmobInterstitial ();
		ChartboostSDK.Chartboost.setAutoCacheAds(true);
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
	}

	void requestAdmobInterstitial ()
	{
		// With no network the load is skipped; the next showAd call requests again.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			interstitialRequest = new AdRequest.Builder ().Build ();
			interstitial.LoadAd (interstitialRequest);
		}
	}

	public void showAd ()
	{
		// Example: AdMob not loaded and Unity Ads ready means Advertisement.Show runs; if neither
		// is ready, Chartboost shows and then caches its next home-screen interstitial.
		if (Application.internetReachability != NetworkReachability.NotReachable && !areAdsRemoved ()) {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			} else {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				} else {
					ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.HomeScreen);
					ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.HomeScreen);
				}
			}
			// Requested after every attempt, whichever network showed, so the next call can find
			// an AdMob interstitial ready.
			requestAdmobInterstitial ();
		}
	}


	/// <summary>
	/// Does nothing unless the "rewardedVideo" placement is ready; only then is the video shown and
	/// stopSpinner set.
	/// </summary>
	public void showUnityRewardedAd ()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;
			Advertisement.Show ("rewardedVideo", options);
			GamePlayScript.GP.stopSpinner = true;
		}
	}

	/// <summary>
	/// Only Finished sends the analytics event and raises rewardedCompleted; Skipped and Failed are
	/// only logged.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		if (result == ShowResult.Finished) {
			Debug.Log ("AdsManger : Video completed - Offer a reward to the player");
			string logTitle = "AdManager: Unity";
			Dictionary<string, object> showAdResults = new Dictionary<string, object> ();
			showAdResults.Add ("Rewareded Event ", "Completed");
			Analytics.CustomEvent (logTitle, showAdResults);
			rewardedCompleted.Invoke ();
		} else if (result == ShowResult.Skipped) {
			Debug.Log ("AdsManger : Video was skipped - Do NOT reward the player");
		} else if (result == ShowResult.Failed) {
			Debug.Log ("AdsManger : Video failed to show");
		}
	}


	public void recordUnityLogs (string logName)
	{
		Analytics.CustomEvent (logName);
	}

	/// <summary>
	/// Sends one key/value pair, e.g. ("Level", "Stars", 3) sends {"Stars": 3} under the event name
	/// "Level".
	/// </summary>
	public void recordUnityLogs (string logName, string logDiscription, int number)
	{
		Dictionary<string, object> logData = new Dictionary<string, object> ();
		logData.Add (logDiscription, number);
		Analytics.CustomEvent (logName, logData);
	}

	/// <summary>
	/// Yes records an analytics event and quits; No and dismissing only log.
	/// </summary>
	public void showExitMenu ()
	{

		var dialog = new MNPopup ("Exit Game", "Do you really want to exit");
		dialog.AddAction ("Yes", delegate {
			Debug.Log ("User Exit from Menu.");
			recordUnityLogs ("User exit the game from main menu");
			Application.Quit ();
		});
		dialog.AddAction ("No", delegate {
			Debug.Log ("No do not exit this game");
		});
		dialog.AddDismissListener (delegate {
			Debug.Log ("dismiss listener");
		});

		dialog.Show ();
	}

	public void showRateUsDialoug ()
	{
		var dialog = new MNPopup ("Rate Us", "If you like our game take a moment to rate it.");
		dialog.AddAction ("Yes", delegate {
			Debug.Log ("User Rated from Rate Us Dialoug");
			recordUnityLogs ("User Rated from Rate Us Dialoug");
			// Opens the store details link built in initAds.
			Application.OpenURL (rateLink ());
		});
		dialog.AddAction ("No", delegate {
			Debug.Log ("User Did not Rate");
			recordUnityLogs ("User Did not Rate");
		});
		dialog.AddDismissListener (delegate {
			Debug.Log ("dismiss listener");
		});
		dialog.Show ();
	}

	/// <summary>
	/// Stored in PlayerPrefs so initAds restores the flag on later launches.
	/// </summary>
	public void removeAds ()
	{
		PlayerPrefs.SetInt ("AdsRemoved", 1);
		adsRemoved = true;
	}

	public bool areAdsRemoved ()
	{
		return adsRemoved;
	}

	public string moreAppsLink ()
	{
		// Example: VelteLin returns moreAppsLinks[5]; None logs an error and returns whatever link
		// was matched before.
		if (launch_AccountName.Equals (launchingAccountName.DorteTix)) {
			finalLauchLink = moreAppsLinks [4];
		} else if (launch_AccountName.Equals (launchingAccountName.MelraLix)) {
			finalLauchLink = moreAppsLinks [0];
		} else if (launch_AccountName.Equals (launchingAccountName.IxreVo)) {
			finalLauchLink = moreAppsLinks [1];
		} else if (launch_AccountName.Equals (launchingAccountName.RenriZo)) {
			finalLauchLink = moreAppsLinks [2];
		} else if (launch_AccountName.Equals (launchingAccountName.VelteLin)) {
			finalLauchLink = moreAppsLinks [5];
		} else if (launch_AccountName.Equals (launchingAccountName.SelriNor)) {
			finalLauchLink = moreAppsLinks [6];
		} else if (launch_AccountName.Equals (launchingAccountName.PriroNia)) {
			finalLauchLink = moreAppsLinks [3];
		} else if (launch_AccountName.Equals (launchingAccountName.BribeLio)) {
			finalLauchLink = moreAppsLinks [7];
		} else if (launch_AccountName.Equals (launchingAccountName.None)) {
			Debug.LogError ("None Selected on launch account name.");
		} else if (!launch_AccountName.Equals (launchingAccountName.None)) {
			Application.OpenURL (finalLauchLink);
		}
		return finalLauchLink;
	}

	public string rateLink ()
	{
		return rateAppsLink;
	}

	public string gPlusPageLink ()
	{
		return gPlusLink;
	}

	public string fbPageLink ()
	{
		return fbLink;
	}

	public void callTermsAndCondition ()
	{
		// Passes this GameObject's name through to the native getCountry call at the end of
		// GetLongLang.
		StartCoroutine (GetLongLang (gameObject.name));
	}

	//Getting Country Name.
	IEnumerator GetLongLang (string GameObjectName)
	{
		if (!Input.location.isEnabledByUser) {
			// With location disabled by the user the coroutine ends without calling
			// CallTermsAndCondition, so no dialog appears on this run.
			yield break;
		}
		Input.location.Start ();
		// Waits up to 20 one-second steps for the service to leave Initializing; still
		// initializing after 20 s leaves maxWait at 0 and takes the timeout branch.
		int maxWait = 20;
		while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) {
			yield return new WaitForSeconds (1);
			maxWait--;
		}

		if (maxWait < 1) {
			print ("Timed out");
			Input.location.Stop ();
			// An empty country name is handled like an EU country, so the terms dialog still
			// appears.
			CallTermsAndCondition (string.Empty);
			yield break;
		}

		if (Input.location.status == LocationServiceStatus.Failed) {
			print ("Unable to determine device location");
			Input.location.Stop ();
			CallTermsAndCondition (string.Empty);
			yield break;
		}
		print ("Location: " + Input.location.lastData.latitude + " " + Input.location.lastData.longitude
			+ " " + Input.location.lastData.altitude + " " + Input.location.lastData.horizontalAccuracy + " " + Input.location.lastData.timestamp);
		// Calls the static getCountry method of UnityPlayerActivity in the app's package with the
		// object name and coordinates as strings; this coroutine does not call
		// CallTermsAndCondition on this path.
		AndroidJavaClass unityPlayerActivity = new AndroidJavaClass (packageName + ".UnityPlayerActivity");
		unityPlayerActivity.CallStatic ("getCountry", GameObjectName, Input.location.lastData.latitude.ToString (), Input.location.lastData.longitude.ToString ());
		Input.location.Stop ();
	}

	public void CallTermsAndCondition (string CountryName)
	{
		// None matches no branch, so privacyLink keeps its inspector value.
		if (launch_AccountName.Equals (launchingAccountName.DorteTix)) {
			privacyLink = privacyLinks [0];
		} else if (launch_AccountName.Equals (launchingAccountName.MelraLix)) {
			privacyLink = privacyLinks [1];
		} else if (launch_AccountName.Equals (launchingAccountName.IxreVo)) {
			privacyLink = privacyLinks [2];
		} else if (launch_AccountName.Equals (launchingAccountName.RenriZo)) {
			privacyLink = privacyLinks [3];
		} else if (launch_AccountName.Equals (launchingAccountName.VelteLin)) {
			privacyLink = privacyLinks [4];
		} else if (launch_AccountName.Equals (launchingAccountName.SelriNor)) {
			privacyLink = privacyLinks [5];
		} else if (launch_AccountName.Equals (launchingAccountName.PriroNia)) {
			privacyLink = privacyLinks [6];
		} else if (launch_AccountName.Equals (launchingAccountName.BribeLio)) {
			privacyLink = privacyLinks [7];
		}


		// A non-empty non-EU country stores consent at once with no dialog.
		if (!EUlist.Contains (CountryName) && CountryName != string.Empty) {
			recordUnityLogs ("Non EU-Country: " + CountryName);
			PlayerPrefs.SetInt ("TC_Consent", 1);

		} else {
			if (CountryName == string.Empty) {
				recordUnityLogs ("Country: Unable to fetch Country");
			} else {
				recordUnityLogs ("EU-Country: " + CountryName);
			}
			if (PlayerPrefs.GetInt ("TC_Consent", 0) == 0) {
				var dialog = new MNPopup ("Terms and Condition", productName + " is Free to Play. Your use of " + productName + " is subject to our Terms of Services and Privacy Policy which can be found here. Tap OK to accept our Terms and Privacy Policy.");
				dialog.AddAction ("Ok", delegate {
					Debug.Log ("User Rated from Rate Us Dialoug");
					// Only this button stores consent; the Terms and Conditions button leaves it
					// at 0, so focus loss repeats the check.
					PlayerPrefs.SetInt ("TC_Consent", 1);
					isonce = true;
					recordUnityLogs ("User gave consent to Terms and Conditions");
				});
				dialog.AddAction ("Terms and Conditions", delegate {
					Debug.Log ("User Did not Rate");

					recordUnityLogs ("User Viewed Terms and Conditions");
					Application.OpenURL (returnPrivacyLink ());
					isonce = true;
				});
				dialog.Show ();
			}
		}
	}


	public string returnPrivacyLink ()
	{
		return privacyLink;
	}

	void OnApplicationQuit ()
	{
		recordUnityLogs ("User left the game");
	}

	void OnApplicationFocus (bool hasFocus)
	{
		// Acts only when focus is lost, for example when the privacy link opens in another app.
		if (!hasFocus) {
			if (PlayerPrefs.GetInt ("TC_Consent", 0) == 0) {
				if (isonce) {
					callTermsAndCondition ();
				}
			}
		}
	}

	void OnApplicationPause (bool pauseStatus)
	{
	}
}

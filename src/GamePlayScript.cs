/*
 * Runs one gameplay level. On Awake it turns on the player and level children chosen by the
 * 1-based GameConstants indices, places the player at the level's spawn point, starts a
 * once-per-second countdown, and after two seconds shows the objective dialog with time frozen.
 * Parking completion and health loss arrive as static events and end the level as a win or a loss.
 * When the countdown hits zero, a rewarded-video dialog appears while LateUpdate fills a spinner;
 * a finished ad adds time, and a full spinner fails the level. Dialogs freeze play by setting
 * Time.timeScale to 0 and restore it to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class GamePlayScript : MonoBehaviour
{

	

	public GameObject players,levels,spwanPoints;
	public RCC_Camera mainCamera;
	public Text TimeText,ObjectiveText,TotalCoinsText;
	public float currentLevelTime;
	public GameObject currentPlayer;
	public GameObject LevelFailDialogue;
	public GameObject LevelCompleteDialogue;
	public GameObject RateUs;
	public GameObject ObjectiveDialogue;
	public GameObject GamePlayControls;
	public GameObject PauseDialogue;
	public GameObject SettingDialogue;
	public GameObject mapCamera;
	public Material mainTexture;
	public Texture[] busTextures;
	public  GameObject MyEnv;
	public GameObject RewardedVideoDialog;
	public float rewardedTime;

	public bool Ingameplay;

	/// <summary>
	/// Set in Awake only while still null, so the first instance to wake keeps it.
	/// </summary>
	public static GamePlayScript GP;

	public Material Skybox1, Skybox2, Skybox3;

	/// <summary>
	/// stopTimer is set when the countdown reaches zero and starts the spinner; stopSpinner is set
	/// when the spinner fills. A rewarded video clears both.
	/// </summary>
	public bool stopTimer;
	public bool stopSpinner;

	public Image spinnerImage;

	private int LevelNO;
	private int UnLockedLev;
	/// <summary>
	/// Limits showAds to a single ad for the lifetime of this instance.
	/// </summary>
	public bool displayAdOnce;

	void OnEnable(){

		ParkingScript.OnObjectParked += LevelCompleted;
		BusDamageManager.OnHealthLose += GameFail;
		// The rewarded handler is attached only if the ads manager exists at enable time, and
		// OnDisable detaches it under the same check.
		if(AdsManager.adsManager){
			AdsManager.rewardedCompleted += HandleonRewardedVideoViewedSuccessfull;
		
		}
	}

	void OnDisable(){

		ParkingScript.OnObjectParked -= LevelCompleted;
		BusDamageManager.OnHealthLose -= GameFail;

		if(AdsManager.adsManager)
		{
			AdsManager.rewardedCompleted -= HandleonRewardedVideoViewedSuccessfull;

		}
	}
	void Awake()
	{


		if(GP==null)
			GP=this;
		
		// Only the values 1 and 0 change the listener; any other stored value leaves it as it is.
		if(PlayerPrefs.GetInt("SoundOn")==1)
			AudioListener.pause=true;
		if(PlayerPrefs.GetInt("SoundOn")==0)
			AudioListener.pause=false;
        
        MyEnv.SetActive(true);
		// A missing key reads as 0, so quality level 2 is applied on the first run only; storing 1
		// stops it from being applied again.
		if(PlayerPrefs.GetInt("Quality")==0)
		{
			print("Quality");
			PlayerPrefs.SetInt("Quality",1);
			QualitySettings.SetQualityLevel(2);
		}

		// Fail, complete and pause leave the time scale at 0, and the menu buttons load scenes
		// without restoring it.
		Time.timeScale=1;
		loadLevelData ();
		StartCoroutine (showObjectiveDialogueAfterDelay ());

		GamePlayControls.SetActive(false);
		TotalCoinsText.text=PlayerPrefs.GetInt("TotalCoinsEarned",0).ToString();

	}

	/// <summary>
	/// Adds rewardedTime to whatever is left, which is 0 after expiry; for example, 30 gives 30
	/// more seconds. It then starts a fresh countdown chain, because the old chain stopped at zero.
	/// </summary>
	void HandleonRewardedVideoViewedSuccessfull(){
		currentLevelTime+=rewardedTime;
		stopTimer=false;
		stopSpinner=false;

		StartCoroutine(showTime());

		RewardedVideoDialog.SetActive(false);
		spinnerImage.fillAmount=0;

	}

	/// <summary>
	/// Indices are 1-based. For level 3, the spawn child, the level child and timeLevelVise all use
	/// index 2. The selected bus texture is written into a shared material, so every object using
	/// that material changes.
	/// </summary>
	void loadLevelData(){

		players.transform.GetChild (GameConstants.currentPlayerNumber - 1).gameObject.SetActive (true);
		currentPlayer = players.transform.GetChild (GameConstants.currentPlayerNumber - 1).gameObject;
		mainTexture.mainTexture=busTextures[PlayerPrefs.GetInt("SelectBus",0)];
		mainCamera.playerCar=currentPlayer.transform;
		currentPlayer.transform.position=spwanPoints.transform.GetChild(GameConstants.currentLevelNumber-1).position;
		currentPlayer.transform.eulerAngles=spwanPoints.transform.GetChild(GameConstants.currentLevelNumber-1).eulerAngles;
		levels.transform.GetChild (GameConstants.currentLevelNumber - 1).gameObject.SetActive (true);

		currentLevelTime=GameConstants.timeLevelVise[GameConstants.currentLevelNumber-1];
		ObjectiveText.text = GameConstants.ObjectiveStrings [GameConstants.currentLevelNumber - 1];
		StartCoroutine (showTime());

		Analytics.CustomEvent ("Game Play Start", new Dictionary<string, object>
		{
			{ "Current Level # - ", GameConstants.currentLevelNumber },
		});
	}
	public void ShowObjectiveDialogue(){
		ObjectiveDialogue.SetActive (true);
		Time.timeScale = 0;
	}

	public void HideObjective()
	{
		ObjectiveDialogue.SetActive (false);
		Time.timeScale = 1;
		mapCamera.SetActive(true);
		GamePlayControls.SetActive(true);
	}
	/// <summary>
	/// The spinner gains 0.006 each frame, so it passes 0.99 after 166 frames, about 2.8 s at 60
	/// fps. It fails the level unless the reward arrives first.
	/// </summary>
	void LateUpdate () {

		if (stopTimer && !stopSpinner) {

			spinnerImage.fillAmount+=0.006f;
			if(spinnerImage.fillAmount>0.99f)
			{

				stopSpinner=true;
				RewardedVideoDialog.SetActive(false);
				GameFail ();
				print ("Adsss agaainnnnnn");
			}
			
		}

	}
	/// <summary>
	/// Each step waits one scaled second, shows the current value and then decrements, so a pause
	/// halts the countdown. From 1, it shows 00 : 01, drops to 0, shows 00 : 00 and opens the
	/// rewarded dialog instead of scheduling another step.
	/// </summary>
	IEnumerator showTime(){

		yield return new WaitForSeconds (1);
		Timer ();
		currentLevelTime--;
		if (currentLevelTime <= 0 && !stopTimer ) {
			currentLevelTime = 0;
			stopTimer = true;
			Timer ();
			
			StopCoroutine (showTime());
			RewardedVideoDialog.SetActive(true);

		} else {
			StartCoroutine (showTime ());
		}
	}

	public void rewardedTimer(){
		if (AdsManager.adsManager) {
			AdsManager.adsManager.showUnityRewardedAd ();
		}
	}
	
	/// <summary>
	/// For example, 125 s gives minutes 2 and seconds 5, shown as "02 : 05 ".
	/// </summary>
	void Timer () {

		
		int minutes = Mathf.FloorToInt (currentLevelTime / 60);
		int seconds = Mathf.FloorToInt (currentLevelTime - minutes * 60);
		TimeText.text = string.Format ("{0:00} : {1:00} ", minutes, seconds);
	}


	/// <summary>
	/// Reached either from the health-lost event or from a full spinner. It hides the players and
	/// freezes time after requesting the ad.
	/// </summary>
	void GameFail()
	{
       

		GameConstants.Isfail = true;
        GamePlayControls.SetActive(false);
		LevelFailDialogue.SetActive (true);
		players.SetActive(false);
        GameConstants.adid = 5;  
		showAds();
		Time.timeScale=0;
        
       

        Analytics.CustomEvent ("Level Fail", new Dictionary<string, object>
		{
			{ "Level Fail & Level # - ", GameConstants.currentLevelNumber },
		});
	}


	public void Restart(){

        
        Time.timeScale=1;
		Analytics.CustomEvent ("User Restart level");
		SceneManager.LoadSceneAsync ("GamePlay");

	}
	/// <summary>
	/// The delay uses scaled time. Each completion adds 500 coins to the stored total.
	/// </summary>
	IEnumerator GameComplete(float delay)
	{
        


        yield return new WaitForSeconds (delay);

        currentPlayer.GetComponent<Rigidbody> ().isKinematic=true;
		GamePlayControls.SetActive(false);
		int coins=PlayerPrefs.GetInt("TotalCoinsEarned",0);
		coins+=500;
		PlayerPrefs.SetInt("TotalCoinsEarned",coins);
		TotalCoinsText.text=PlayerPrefs.GetInt("TotalCoinsEarned",0).ToString();


		LevelNO = GameConstants.currentLevelNumber;
		UnLockedLev = PlayerPrefs.GetInt ("UnLocked", 1);

		
		

		// The level only advances when the highest unlocked level is beaten. With UnLocked at 5,
		// finishing level 5 stores 6, and finishing level 3 leaves 5. Finishing level 14 stores
		// 15, which is then clamped back to 14.
		if (LevelNO == UnLockedLev) {
			print ("$$$$$$$$$$$$r");
			PlayerPrefs.SetInt ("UnLocked", PlayerPrefs.GetInt ("UnLocked", 1) + 1);

			
			if(PlayerPrefs.GetInt ("UnLocked")>14){
				PlayerPrefs.SetInt ("UnLocked",14);

			}
		}
		print ("Level Number=" + PlayerPrefs.GetInt ("UnLocked"));

        GameConstants.Iswin = true;
        
        
        LevelCompleteDialogue.SetActive (true);
		players.SetActive(false);
        GameConstants.adid = 2;  
		Time.timeScale=0;
		
		showAds();

        Analytics.CustomEvent("Level Complete", new Dictionary<string, object>
		{
			{ "Level Complte & Level # - ", GameConstants.currentLevelNumber },
		});
		// Submits the stored coin total as the leaderboard score.
		LeaderBoardHandler.leaderBoardHandler.addScoreToLeaderBoard ("LEADERBOARD_ID_PLACEHOLDER", PlayerPrefs.GetInt ("TotalCoinsEarned", 0));

       
    }
	public void pause(){
        GameConstants.IsPause = true;
		GamePlayControls.SetActive(false);
		PauseDialogue.SetActive (true);
		players.SetActive(false);
        GameConstants.adid = 1;  
		showAds();
		Time.timeScale=0;
        
        Analytics.CustomEvent("Pause Btn Pressed");

      
    }
	/// <summary>
	/// Undoes pause by showing the players and controls again and restarting time.
	/// </summary>
	public void resume(){
		
		players.SetActive (true);
		Time.timeScale = 1;
		GamePlayControls.SetActive (true);

		PauseDialogue.SetActive (false);
	}
	IEnumerator showObjectiveDialogueAfterDelay(){

		yield return new WaitForSeconds (2);
		ShowObjectiveDialogue ();
	}

	/// <summary>
	/// Stores the ComingfromGp flag before loading the main menu scene.
	/// </summary>
	public void Next()
	{
        PlayerPrefs.SetInt ("ComingfromGp",1);
		
		SceneManager.LoadSceneAsync ("MainMenuScene");
	

	}
	public void Home()
	{
        
		GameConstants.IsHome = true;
		GameConstants.adid = 4;

        Analytics.CustomEvent("Back to Menu From Game Play");
        SceneManager.LoadSceneAsync("MainMenuScene");
	}

	/// <summary>
	/// Handles the parked event by running the completion step with no delay.
	/// </summary>
	public void LevelCompleted(){
        
		StartCoroutine (GameComplete(0f));
	}

	public void showSetting(){
		GamePlayControls.SetActive(false);
		SettingDialogue.SetActive (true);
		Time.timeScale=0;
	}

	public void hideSetting(){
		
		GamePlayControls.SetActive (true);
		SettingDialogue.SetActive (false);
		Time.timeScale=1;
	}
	public void hornPressed(){

		SoundManager.PlaySound (SoundManager.NameOfSounds.horn);
	}
/// <summary>
/// Opens the store page and stores Rate = 1.
/// </summary>
public void YesrateUs(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busgame&hl=en");
		RateUs.SetActive(false);
       
        PlayerPrefs.SetInt("Rate", 1);
      
    }

    public void NorateUs()
    {
        RateUs.SetActive(false);
        
        

    }
	/// <summary>
	/// GameConstants.adid is set before each call, but only the first call shows an ad; later
	/// pause, fail or complete calls skip it.
	/// </summary>
	private void showAds(){
		
		if(!displayAdOnce){
			displayAdOnce=true;
			if(AdsManager.adsManager){
				AdsManager.adsManager.showAd();
			}
		}
	}



}

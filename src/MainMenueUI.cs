/*
 * Runs the main menu. Awake shows the environment and buses, stores this instance in two static
 * references, and shows the remove-ads button unless PlayerPrefs marks ads as removed. Start
 * checks levels and opens level selection directly when the ComingfromGp flag is set, then clears
 * the flag. It also hides the loading screen and restores the time scale. Buttons swap panels and
 * cameras, open the privacy page and the leaderboard, and apply quality levels while keeping their
 * toggles mutually exclusive.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenueUI : MonoBehaviour
{
    private int LevelNO;
    private int UnLockedLev;
    public GameObject LoadingScreen;
    public GameObject WatchBtn;
    public GameObject RemoveAds;
    public Toggle[] Togls;

    public static MainMenueUI obj;

    public GameObject BusSelection;
    public GameObject mainmenu;
    public GameObject LevelSeletion;
    public GameObject BusSelectionCamera;
    public GameObject mainmenuCamera;
    public GameObject levelCamera;
    public bool isMainMenu;

    public GameObject Env;
    public GameObject Buses;
    public static MainMenueUI _mainmenuUi;
    public bool InMainMenu;
    void Awake()
    {
        Env.SetActive(true);
        Buses.SetActive(true);

        // Only the first instance is stored; a later one leaves both statics pointing at the
        // earlier object.
        if (_mainmenuUi == null)
        {
            _mainmenuUi = this;

        }
        if (obj == null)
        {
            obj = this;
        }


        if (PlayerPrefs.GetInt("AdsRemoved") != 1)
            RemoveAds.SetActive(true);

        


    }
    public void ShowLeaderBoard()
    {
        LeaderBoardHandler.leaderBoardHandler.showLeaderBoardUI();
    }
    void Start()
    {
        SelectionUI.obj.CheckLevels();
        if (PlayerPrefs.GetInt("ComingfromGp") == 1)
        {
            LevelSeletion.SetActive(true);
            mainmenu.SetActive(false);
            // Clearing the flag makes the next plain launch open the main menu.
            PlayerPrefs.SetInt("ComingfromGp", 0);
        }

        LoadingScreen.SetActive(false);


        // Restores normal time in case it was left scaled down when this scene was entered.
        Time.timeScale = 1f;
    }

    public void PlayButtonClick()
    {


        BusSelection.SetActive(true);
        BusSelectionCamera.SetActive(true);
        mainmenu.SetActive(false);


        mainmenuCamera.SetActive(false);


    }

    public void PrivacyButtonONClick()
    {
        Application.OpenURL("https://www.studio.example/privacy-policy.html");
    }
    /// <summary>
    /// Ids 2, 3 and 4 belong to toggles 0, 1 and 2; choosing one switches the other two off and
    /// saves 0 for id 2 or 1 for ids 3 and 4, while any other id does nothing.
    /// </summary>
    public void QualitySetGame(int id)
    {
        if (id == 2)
        {
            Togls[1].isOn = false;
            Togls[2].isOn = false;
            print("abc");
            PlayerPrefs.SetInt("Quality", 0);
            // Passing true applies costly changes such as anti-aliasing right away.
            QualitySettings.SetQualityLevel(id, true);
        }
        if (id == 3)
        {
            PlayerPrefs.SetInt("Quality", 1);
            Togls[0].isOn = false;
            Togls[2].isOn = false;
            QualitySettings.SetQualityLevel(id, true);

        }
        if (id == 4)
        {
            PlayerPrefs.SetInt("Quality", 1);
            Togls[0].isOn = false;
            Togls[1].isOn = false;
            QualitySettings.SetQualityLevel(id, true);
        }

    }
}

/*
 * Runs the vehicle selection screen. tempCount indexes Taxies and TaxiInfo, the next and previous
 * buttons move it within the array bounds, and displayItems shows only the chosen vehicle and
 * saves its index as "SelectBus". Vehicles 1 and 2 are bought with coins saved under
 * "TotalCoinsEarned" and are recorded in the "Bus2" and "Bus3" strings. Whether GunPlay or a Buy
 * button shows depends on that purchase state. The other buttons move on to level selection or
 * return to scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TaxSelectionUI : MonoBehaviour
{
    //let is deifne a two arrays for taxi one is object of taxi and other is info texts
    public GameObject[] Taxies;
    /// <summary>
    /// TaxiInfo must be at least as long as Taxies, because displayItems indexes both with the same
    /// i.
    /// </summary>
    public GameObject[] TaxiInfo;
    int NextTaxiNo;
    int LastTaxiNo;
    int CurrentlyActiveCarN0;
    public GameObject LoadingScreen;
    public GameObject GunPlay;
    public GameObject Buy;
    public GameObject Buy2;
    public Text EarnedCoinsText;
    public GameObject[] CoinsForPurchasingVechicles;
    int UnlockedVechicles;
    int id = 0;
    public GameObject NextButton;

    public bool isAd;
    public bool buy1;
    public bool buy2;

    public int adid;
    /// <summary>
    /// Index of the vehicle on show; it starts at 0, matching Start, which shows Taxies[0] and
    /// saves SelectBus 0.
    /// </summary>
    public int tempCount = 0;
    public int levelcount;


    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    //-----------awake----------------
    void Awake()
    {
        
    }
    //-----------Awake-----------------------
    // Start is called before the first frame update
    void Start()
    {
        //Display Text on Screen
        EarnedCoinsText.text = PlayerPrefs.GetInt("TotalCoinsEarned").ToString();
        Debug.Log("Length Of Array is " + Taxies.Length);
        LoadingScreen.SetActive(false);
        Taxies[0].SetActive(true);
        TaxiInfo[0].SetActive(true);
        PlayerPrefs.SetInt("SelectBus", 0);
    }

    //next Button
    public void nextaction()
    {
        // Stops at Taxies.Length - 1, so with three vehicles tempCount goes 0, 1, 2 and further
        // presses change nothing.
        if (tempCount < Taxies.Length - 1)
        {
            tempCount++;
            displayItems();
        }

        if (!isAd)
        {
            print("Adcall");
        }
    }

    //pre action
    public void prevAction()

    {
        if (tempCount > 0)
        {
            tempCount--;
            displayItems();
        }
    }

    //buy Item

    public void Buyitem(int ids)
    {

        // ids is both the price and the choice: 3500 buys vehicle 1 and 5000 buys vehicle 2, each
        // only when the saved balance covers it. For example, with 4000 coins Buyitem(3500) leaves
        // 500 and marks Bus2.
        if (ids == 3500 && PlayerPrefs.GetInt("TotalCoinsEarned") >= 3500)
        {
            print("Bus 2");
            PlayerPrefs.SetInt("TotalCoinsEarned", PlayerPrefs.GetInt("TotalCoinsEarned") - ids);
            PlayerPrefs.SetString("Bus2", "two");
            Buy.SetActive(false);
            GunPlay.SetActive(true);
        }

        if (ids == 5000 && PlayerPrefs.GetInt("TotalCoinsEarned") >= 5000)
        {
            print("Bus 3");
            PlayerPrefs.SetInt("TotalCoinsEarned", PlayerPrefs.GetInt("TotalCoinsEarned") - ids);
            PlayerPrefs.SetString("Bus3", "three");
            Buy2.SetActive(false);
            GunPlay.SetActive(true);
        }
        EarnedCoinsText.text = PlayerPrefs.GetInt("TotalCoinsEarned").ToString();
    }

    //display items
    void displayItems()
    {
        for (int i = 0; i < Taxies.Length; i++)
        {
            if (i == tempCount)
            {
                Taxies[i].SetActive(true);
                TaxiInfo[i].SetActive(true);
                // Saved as soon as the vehicle is shown, whether or not it has been bought.
                PlayerPrefs.SetInt("SelectBus", i);

                if (PlayerPrefs.GetInt("SelectBus") == 0)
                {
                    PlayerPrefs.GetInt("SelectBus", 0);
                }

                // For vehicle 1, Buy2 is always hidden, and GunPlay replaces Buy once "Bus2" holds
                // "two"; vehicle 2 mirrors this with Buy2 and "three".
                if (PlayerPrefs.GetInt("SelectBus") == 1)
                {
                    id = 1;
                    Buy2.SetActive(false);
                    if (PlayerPrefs.GetString("Bus2") == "two")
                    {
                        Buy.SetActive(false);
                        GunPlay.SetActive(true);
                    }
                    else
                    {
                        Buy.SetActive(true);
                        GunPlay.SetActive(false);
                    }
                }

                if (PlayerPrefs.GetInt("SelectBus") == 2)
                {
                    id = 2;
                    Buy.SetActive(false);
                    if (PlayerPrefs.GetString("Bus3") == "three")
                    {
                        Buy2.SetActive(false);
                        GunPlay.SetActive(true);
                    }
                    else
                    {
                        Buy2.SetActive(true);
                        GunPlay.SetActive(false);
                    }
                }

                // Vehicle 0 needs no purchase, so it always shows GunPlay.
                if (PlayerPrefs.GetInt("SelectBus") == 0)
                {
                    Buy.SetActive(false);
                    GunPlay.SetActive(true);
                }
            }
            else
            {
                Taxies[i].SetActive(false);
                TaxiInfo[i].SetActive(false);
            }
        }
    }

    //------------Next Button
    public void NextButtonOnClick()
    {

        MainMenueUI._mainmenuUi.BusSelection.SetActive(false);
        MainMenueUI._mainmenuUi.BusSelectionCamera.SetActive(false);
        MainMenueUI._mainmenuUi.LevelSeletion.SetActive(true);
        MainMenueUI._mainmenuUi.levelCamera.SetActive(true);
    }
    //------------back Button
    public void BackButtonOnClick()
    {
        LoadingScreen.SetActive(true);
        // The loading screen is shown before the asynchronous load of scene 0 starts.
        SceneManager.LoadSceneAsync(0);
       AdsManager.adsManager.showChartboost();
    }
    //-------------
    void Update()
    {
        //Back Button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape loads "MainMenuScene" by name, without the loading screen that
            // BackButtonOnClick shows.
            Application.LoadLevel("MainMenuScene");
            Debug.Log("selectionscene Back 2");
        }
    }

    //=========================
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level selection in the main menu. LevelButtons[i] plays level i + 1.
/// </summary>
public class SelectionUI : MonoBehaviour
{
    public static SelectionUI obj;
    public Button[] LevelButtons;

    void Awake()
    {
        obj = this;
    }

    public void CheckLevels()
    {
        // Levels above UnLocked can't be chosen. A missing key reads as 1, the first level.
        for (int i = 0; i < LevelButtons.Length; i++)
        {
            LevelButtons[i].interactable = i < PlayerPrefs.GetInt("UnLocked", 1);
        }
    }

    public void LevelButtonOnClick(int levelNumber)
    {
        // The bus game reads the level from 1 and the jeep game from 0.
        GameConstants.currentLevelNumber = levelNumber;
        PlayerPrefs.SetInt("LevelNo", levelNumber - 1);
        MainMenueUI._mainmenuUi.LoadingScreen.SetActive(true);
    }
}

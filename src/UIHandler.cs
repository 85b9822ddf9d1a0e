using UnityEngine;

/// <summary>
/// Ends a jeep mission: TimeOver shows the fail dialog and GameComplete the complete dialog, and
/// both stop play. It sits on the object named "RCCCanvas", which the fail triggers message.
/// </summary>
public class UIHandler : MonoBehaviour
{
    public GameObject LevelFailDialogue;
    public GameObject LevelCompleteDialogue;

    public void TimeOver()
    {
        LevelFailDialogue.SetActive(true);
        Time.timeScale = 0;
    }

    public void GameComplete()
    {
        LevelCompleteDialogue.SetActive(true);
        // LevelNO counts from 0 and UnLocked from 1, so the last unlocked level is UnLocked - 1.
        if (GamePlayController.LevelNO == PlayerPrefs.GetInt("UnLocked", 1) - 1)
        {
            PlayerPrefs.SetInt("UnLocked", PlayerPrefs.GetInt("UnLocked", 1) + 1);
        }
        Time.timeScale = 0;
    }
}

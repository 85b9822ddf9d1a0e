/*
 * Sets up a gameplay scene. It picks a random skybox and takes the last active jeep as Player. It
 * reads the level number from PlayerPrefs, keeps that level's object, destroys the rest, and
 * places the Player at the matching start marker. Two seconds later it shows that level's help
 * text and slows time almost to a stop until HideHelp restores it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{
    public static int LevelNO;
    public static int UnLockedLev;
    public GameObject[] PlayerPositionAtStart;
    public GameObject[] LevelArr;
    public GameObject HelpDialogue;
    public Text HelpingText;
    public string[] HelpTextArr;
    //BUS Management//
    public GameObject[] jeeps;
    public GameObject Player;
    public Material[] skybox;
    public GameObject[] particlesEffect;

    void Start()
    {
        // Range(0, 2) yields 0 or 1; only skybox 0 turns on an effect, and Range(0, 1) always
        // returns 0, so that is particlesEffect[0].
        int r = Random.Range(0, 2);
        RenderSettings.skybox = skybox[r];
        if (r != 1)
        {
            particlesEffect[Random.Range(0, 1)].SetActive(true);
        }

        // If several jeeps are active the last one in the array wins; if none is, Player keeps its
        // Inspector value.
        for (int i = 0; i < jeeps.Length; i++)
        {

            if (jeeps[i].gameObject.activeSelf)
            {
                Player = jeeps[i];
            }
        }
        HelpDialogue.SetActive(false);
        LevelNO = PlayerPrefs.GetInt("LevelNo");
        UnLockedLev = PlayerPrefs.GetInt("UnLocked");
        // A missing key reads as 0, so the first run stores level 1 as unlocked, while the static
        // keeps the 0 just read.
        if (UnLockedLev == 0)
        {
            PlayerPrefs.SetInt("UnLocked", 1);
        }
        Debug.Log("Level No is &&&&& " + LevelNO);

        // Levels match by array index, so LevelNO must also be a valid index into
        // PlayerPositionAtStart and HelpTextArr.
        for (int i = 0; i < LevelArr.Length; i++)
        {
            if (LevelNO == i)
            {
                Player.transform.localPosition = PlayerPositionAtStart[i].transform.position;
                Player.transform.localRotation = PlayerPositionAtStart[i].transform.localRotation;
                LevelArr[i].SetActive(true);
            }
            else
            {
                Destroy(LevelArr[i]);
            }
        }
        Invoke("Help", 2);
    }


    void Update()
    {

    }
    void Help()
    {
        HelpingText.text = HelpTextArr[LevelNO];
        HelpDialogue.SetActive(true);
        // A tiny scale instead of zero all but stops movement while the help dialog is open.
        Time.timeScale = 0.0001f;
    }

    public void HideHelp()
    {
        HelpDialogue.SetActive(false);
        Time.timeScale = 1;
    }
}

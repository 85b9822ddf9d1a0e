using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Finish line. The first of the player or the rival ("body") to cross decides the result, and
/// later crossings are ignored.
/// </summary>
public class RaceWinnerDecide : MonoBehaviour
{
    public UIHandler UIHandlerScript;
    bool IsRacerWin;
    bool IsPlayerWin;
    public string WhatYouWantToWrite;
    public string PartnerRacerText;
    public GameObject GamePlayENDHelpDialogue;
    public GameObject RACEFailTextDialogue;
    public Text HelpingTextToChange;
    public Text RaceHelpingTextToChange;
    //----Start is called before the first frame update----
    void Start()
    {
        RACEFailTextDialogue.SetActive(false);
        RaceChekPoints.IsPlayerCompeteTrackLoop = false;
    }
    //Update is called per rame
    void Update()
    {

    }
    //---------------------------
    //---------------------------
    void OnTriggerEnter(Collider other)
    {
        //this function is checking for cheaking are we reached and one by end check point
        //if the Crossed Trigger obj is a playerCar
        Debug.Log("Other name and tag is " + other.gameObject.name + other.gameObject.tag);
        // The player only wins after the checkpoint loop is complete. Crossing earlier does
        // nothing.
        if ((other.gameObject.name == "SUV" && other.gameObject.tag == "Player" && !IsPlayerWin && !IsRacerWin && RaceChekPoints.IsPlayerCompeteTrackLoop))
        {
            IsPlayerWin = true;
            Help();
        }
        else if ((other.gameObject.name == "body" && !IsPlayerWin && !IsRacerWin))
        {
            IsRacerWin = true;
            RacerFail();
        }
    }
    //========================================
    //if Player is Lose the match
    void RacerFail()
    {
        RaceHelpingTextToChange.text = PartnerRacerText;
        RACEFailTextDialogue.SetActive(true);
        // A near-zero time scale freezes the race behind the fail dialog.
        Time.timeScale = 0.0001f;
    }
    //User If win then this function will be called by trigger
    void Help()
    {
        HelpingTextToChange.text = WhatYouWantToWrite;
        GamePlayENDHelpDialogue.SetActive(true);
        // This is the same near-freeze as on a loss, here behind the win dialog.
        Time.timeScale = 0.0001f;
    }
}

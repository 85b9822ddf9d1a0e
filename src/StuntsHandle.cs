using UnityEngine;
using UnityEngine.UI;

public class StuntsHandle : MonoBehaviour
{
    int TotalRequiredStuntsNo;
    public int CompletedStuntsNo;
    public AtEndGivingCoinsToPlayer AtEndGivingCoinsToPlayerScript;
    public Text TotalStuntsRequiredText;
    public Text CompletedStuntsText;
    public GameObject NextMission;
    //Use this for initialization
    void Start()
    {
        // Three stunts are needed, and each one also pays 500 coins.
        TotalRequiredStuntsNo = 3;
        CompletedStuntsNo = 0;
        TotalStuntsRequiredText.text = "/ " + TotalRequiredStuntsNo.ToString();
        CompletedStuntsText.text = CompletedStuntsNo.ToString();
        NextMission.SetActive(false);
    }
    //Update is called once per frame
    void Update()
    {

    }
    //to check did player did one Stunt complete or not ---bhai 
    public void OnOneStuntCompletion()
    {

        CompletedStuntsNo = CompletedStuntsNo + 1;
        CompletedStuntsText.text = CompletedStuntsNo.ToString();
        AtEndGivingCoinsToPlayerScript.CoinsNwazing(500);
        // The check waits 0.1 s. Only an exact match with the total turns on the next mission.
        Invoke("CheckIsDone", 0.1f);
    }
    //check is player has done his all stunts
    void CheckIsDone()
    {
        if (TotalRequiredStuntsNo == CompletedStuntsNo)
        {
            NextMission.SetActive(true);
        }
    }
}

/*
 * Turns this trigger zone into a timed drop-off. While the player's collider stays inside, the
 * slider fills one step per physics callback. Reaching 99 does several things once: it pays
 * EarnedMoney into the saved "TotalCoinsEarned" total, activates NextMission and calls
 * UIHandlerScript.GameComplete 1.5 seconds later. Leaving the zone empties and hides the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingLevHandle : MonoBehaviour
{
    public Slider DropPassengerSlider;
    public int EarnedMoney;
    /// <summary>
    /// Stops further filling once the slider reaches 99, and is cleared on exit so a return starts
    /// over.
    /// </summary>
    bool IsReached;
    /// <summary>
    /// Never cleared, so the payout runs at most once even though OnTriggerStay keeps calling
    /// FinishingThings while the player stays.
    /// </summary>
    bool FinishingCheck;
    public GameObject NextMission;
    public DamageCar DamageCarScript;
    public UIHandler UIHandlerScript;
    //-----------------Start is called before the first frame update---------------
    void Start()
    {    
        
    }
    //---------------Update is called once per frame---------------------
    void Update()
    {
        
       
    }
   
    void OnTriggerStay(Collider other)
    {
        Debug.Log("O00000000  "+other.gameObject.name);
        if (other.gameObject.tag == "PlayerCollider")
        {
            if (!IsReached)
            {
                DropPassengerSlider.gameObject.SetActive(true);
                DropPassengerSlider.value = DropPassengerSlider.value + 1;
            }
            if (DropPassengerSlider.value >= 99)
            {
                IsReached = true;
                FinishingThings();
            }
        }
    }
    //-------
    void OnTriggerExit(Collider other)
    {
         if (other.gameObject.tag == "PlayerCollider")
        {
            IsReached = false;
            DropPassengerSlider.gameObject.SetActive(false);
            DropPassengerSlider.value = 0;
        }
    }
    //ending and finish them
    void FinishingThings()
    {
        if(!FinishingCheck)
        {
            FinishingCheck = true;
        DropPassengerSlider.gameObject.SetActive(false);
        DamageCarScript.EnablePlayerHelp(" Congratulation You Earnd $ " + EarnedMoney);
          ///-------------saving money-----------------
          PlayerPrefs.SetInt("TotalCoinsEarned", PlayerPrefs.GetInt("TotalCoinsEarned") + EarnedMoney);
         //------------------------------------------------
        NextMission.SetActive(true);
       
        // Set to normal speed so the scaled-time delays of Invoke and Destroy below run at their
        // stated lengths.
        Time.timeScale = 1;
        Invoke("GameDone", 1.5f);
        Destroy(gameObject, 5);
        }
    }
    //-------------------------
    void GameDone()
    {
        UIHandlerScript.GameComplete();
      
    }
}

/*
 * Runs a drop-off station. While the player's collider stays inside the trigger, a slider rises by
 * one per physics callback, and at 99 the arrival sequence starts. StopAtStation shows the
 * passenger and its camera and enables the splineMove movers. Eight seconds later, FinishingThings
 * shows a message through DamageCar, adds EarnedMoney to the PlayerPrefs total, activates
 * NextMission and destroys this object. Leaving the trigger early hides and resets the slider.
 */
using UnityEngine;
using UnityEngine.UI;
using SWS;

public class DropPassengersOld : MonoBehaviour
{

    public RCC_CarControllerV3 CarControlScript;
    public Slider DropPassengerSlider;
    public GameObject PassengerSittingObject;
    public GameObject PassengerCamera;
    public DamageCar DamageCarScript;
    public int EarnedMoney;
    public splineMove[] SplineMoveScripts;
    bool IsReached = false;
    bool FinishingCheck = false;
    public GameObject NextMission;

    void Awake()
    {
        // Hidden here so the next mission appears only after this station finishes.
        NextMission.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        PassengerCamera.SetActive(false);
        PassengerSittingObject.SetActive(false);
        Invoke("SetComponent", 3f);

    }

    void SetComponent()
    {
        CarControlScript = GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>();
    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnTriggerStay(Collider other)
    {
        Debug.Log("O00000000  " + other.gameObject.name);

        if (other.gameObject.tag == "PlayerCollider")
        {

            if (IsReached == false)
            {

                DropPassengerSlider.gameObject.SetActive(true);

                // Adds one step per OnTriggerStay call. The slider's range must reach 99, or the
                // station never triggers.
                DropPassengerSlider.value++;
            }

            // This test runs on every stay call even after IsReached is set, so StopAtStation is
            // called again and more FinishingThings calls are queued. FinishingCheck lets only the
            // first one act.
            if (DropPassengerSlider.value >= 99)
            {
                IsReached = true;
                StopAtStation();

            }

        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "PlayerCollider")
        {
            IsReached = false;
            DropPassengerSlider.gameObject.SetActive(false);
            DropPassengerSlider.value = 0;
        }

    }

    void StopAtStation()
    {
        if(FinishingCheck == false)
        {
            PassengerSittingObject.SetActive(true);
            PassengerCamera.SetActive(true);
            DropPassengerSlider.gameObject.SetActive(true);

            foreach(splineMove a in SplineMoveScripts)
            {
                a.enabled = true;
            }
            Invoke("FinishingThings", 8f);
        }

    }

    void FinishingThings()
    {
        if (FinishingCheck == false)
        {
            FinishingCheck = true;
            PassengerCamera.SetActive(false);
            DropPassengerSlider.gameObject.SetActive(false);
            DamageCarScript.EnablePlayerHelp(" Congratulation You Earnd $ " + EarnedMoney);
            PlayerPrefs.SetInt("TotalCoinsEarned", (PlayerPrefs.GetInt("TotalCoinsEarned") + EarnedMoney));
            NextMission.SetActive(true);
            // Sets the game back to normal speed before this object goes away.
            Time.timeScale = 1;
            DropPassengerSlider.value = 0;

            IsReached = false;
            Destroy(this.gameObject);
        }
    }

}

/*
 * Runs a passenger pick-up stop in this trigger zone. Holding the player's collider inside fills
 * the slider one step per physics callback. At 99 the stop shows the passenger camera, halves game
 * speed, enables every splineMove and snaps the car to the stop's position with a yaw of 180
 * degrees. Ten scaled seconds later it removes the seated passenger object and restores normal
 * speed. It then shows DropStation and destroys this stop two seconds after that.
 */
using UnityEngine;
using UnityEngine.UI;
using SWS;

public class PickPassengers : MonoBehaviour
{
    public RCC_CarControllerV3 CarControlScript;
    public Slider PikPassengerSlider;
    public GameObject PassengerSittingObject;
    public GameObject PassengerCamera;
    public splineMove[] SplineMoveScripts;
    public GameObject DropStation;
    bool IsReached;
    bool IsreachedAtStop;
    void Awake()
    {
        DropStation.SetActive(false);
    }
    void Start()
    {
        PassengerCamera.SetActive(false);
        PassengerSittingObject.SetActive(true);
        Invoke("SetComponent", 3);
    }
    void SetComponent()
    {
        DropStation.SetActive(false);
        CarControlScript = GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>();
    }
    // Update is called once per frame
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
                PikPassengerSlider.gameObject.SetActive(true);
                PikPassengerSlider.value = PikPassengerSlider.value + 1;
            }
            // Checking IsReached here as well keeps StopAtStation from running again on later stay
            // callbacks while the slider stays at 99 or above.
            if (!IsReached && PikPassengerSlider.value >= 99)
            {
                IsReached = true;
                StopAtStation();
            }
        }
    }
    //-------
    void OnTriggerExit(Collider other)
    {
         if (other.gameObject.tag == "PlayerCollider")
        {
            IsReached = false;
            PikPassengerSlider.gameObject.SetActive(false);
            PikPassengerSlider.value = 0;
        }
    }
    //stop at pEssengerStation and tasking
    void StopAtStation()
    {
        PassengerCamera.SetActive(true);
        PikPassengerSlider.gameObject.SetActive(false);
        Time.timeScale = 0.5f;
        //EnablingWayPointChaser
        foreach (splineMove Item in SplineMoveScripts)
        {
            Item.enabled = true;
        }
        // Invoke counts scaled time, so at the 0.5 time scale set above this 10-second delay takes
        // about 20 real seconds.
        Invoke("FinishingThings", 10);
        //set same position and rotation
        if(!IsreachedAtStop)
        {
            IsreachedAtStop = true;
            // IsreachedAtStop is never reset, so the car is snapped to the stop only the first
            // time StopAtStation runs.
            FindObjectOfType<RCC_CarControllerV3>().transform.localPosition = this.gameObject.transform.position;

            FindObjectOfType<RCC_CarControllerV3>().transform.localRotation = Quaternion.Euler(gameObject.transform.localRotation.eulerAngles.x, 180f, gameObject.transform.localRotation.eulerAngles.z);
        }
    }
    //ending and finish them
    void FinishingThings()
    {
        Destroy(PassengerSittingObject);
        Time.timeScale = 1;
        DropStation.SetActive(true);
        Destroy(gameObject, 2);
    }
}

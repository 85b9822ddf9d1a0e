/*
 * Handles hooking a jeep to the player's vehicle. While the collider named Joint stays in this
 * trigger, the slider rises by one per call, and at 100 the dummy jeep is swapped for the carried
 * one. EnableObjects removes the dummy's map marker and hides the dummy. It then activates the
 * home trigger and marker and points RCC_Camera at CameraObject. Help then shows a message, slows
 * time and deactivates this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoiningPlayerJeep : MonoBehaviour
{

    public Slider Sliderr;
    bool isJoint = false;
    bool UpdateCheck = false;
    public GameObject DummyJeep;
    public GameObject JeepWhichToCarry;
    public RCC_Camera RccCameraScript;
    public Transform CameraObject;
    public string WhatYouWantToWrite;
    public GameObject HelpDialogue;
    public Text HelpingTextToChange;
    public GameObject HomeTriger;
    public MapMarker HomeMapMarker;
    public MapMarker DummyJeepMapMarker;



    // Start is called before the first frame update
    void Start()
    {
        HomeMapMarker.isActive = false;
        HomeTriger.SetActive(false);
        Sliderr.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Sliderr.value >= 100)
        {
            // Update keeps calling EnableObjects while the slider is full; UpdateCheck lets the
            // work run only once.
            isJoint = true;
            Invoke("EnableObjects", 0f);


        }
    }

    void EnableObjects()
    {
        if (UpdateCheck == false)
        {
            UpdateCheck = true;
            Destroy(DummyJeepMapMarker);
            DummyJeep.SetActive(false);
            HomeMapMarker.isActive = true;
            HomeTriger.SetActive(true);
            Sliderr.gameObject.SetActive(false);
            JeepWhichToCarry.SetActive(true);
            RccCameraScript.playerCar = CameraObject;
            Invoke("Help", 0f);

        }
    }
    void Help()
    {
        HelpingTextToChange.text = WhatYouWantToWrite;
        HelpDialogue.SetActive(true);
        Time.timeScale = 0.0001f;

        // Deactivating this object stops Update and the trigger callbacks here.
        this.gameObject.SetActive(false);
    }
    void OnTriggerStay(Collider other)
    {

        if (other.gameObject.name == "Joint" && Sliderr.value <= 100)
        {
            Sliderr.gameObject.SetActive(true);
            Invoke("Joint", 0f);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Once the slider reaches 100, leaving the trigger no longer resets it.
        if (other.gameObject.name == "Joint" && Sliderr.value < 100)
        {
            Sliderr.gameObject.SetActive(false);
            Sliderr.value = 0;
        }

    }

    void Joint()
    {
        Sliderr.value++;
    }



}

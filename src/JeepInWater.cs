/*
 * Slows the car and shows water particles while it overlaps the object named WaterBasicDaytime.
 * Each stay call caps maxspeed at 15 and schedules a further drop to 1.15 half a second later. Any
 * other overlapping collider hides the particles and restores the starting speed. Leaving the
 * water cancels the pending drop and also restores the starting speed.
 */
using UnityEngine;

public class JeepInWater : MonoBehaviour {
    public GameObject WaterParticles;
    public RCC_CarControllerV3 RccCarControllerScript;
    float NormalSpeed;
    bool updateCheck = false;
    // Use this for initialization
    void Start ()
    {
        // The starting maxspeed, restored whenever the overlapping collider is not the water, and
        // when the water is left.
        NormalSpeed = RccCarControllerScript.maxspeed;
    }

    void OnTriggerStay(Collider other)
    {

        if (other.gameObject.name == "WaterBasicDaytime")
        {
            WaterParticles.SetActive(true);
            RccCarControllerScript.maxspeed = 15;
            // This runs on every stay call, so while the car is in the water, drops keep being
            // queued after each reset to 15.
            Invoke("RecudeSpeed", 0.5f);
        }

        else
        {

            WaterParticles.SetActive(false);
            RccCarControllerScript.maxspeed = NormalSpeed;
            Invoke("ReSetSpeed", 0.5f);
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "WaterBasicDaytime")
        {
            // Cancelling the pending drop keeps a queued RecudeSpeed from firing after exit and
            // leaving the car at 1.15.
            CancelInvoke("RecudeSpeed");
            WaterParticles.SetActive(false);
            ReSetSpeed();
        }
    }

    void RecudeSpeed()
    {
        RccCarControllerScript.maxspeed = 1.15f;


    }
    void ReSetSpeed()
    {
        RccCarControllerScript.maxspeed = NormalSpeed;
    }
}

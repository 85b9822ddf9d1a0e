/*
 * Cycles the on-screen control indicator among steering, tilt and arrow images, and plays a horn.
 * ToggleControls steps count from 0 to 2 to 3 and back to 0, showing tilt, then arrows, then
 * steering. The car controller is looked up by the Player tag at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class JeepSteeringControl : MonoBehaviour
{
    public RCC_CarControllerV3 RCCCarControllerV2Script;
    public GameObject SteeringImag, ArrowImag, TiltImag;

    int count;

    // Start is called before the first frame update

    void Start()
    {
        RCCCarControllerV2Script = GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>();
        // TiltImag is not set here, so it keeps its Inspector state until the first toggle.
        SteeringImag.SetActive(true);
        ArrowImag.SetActive(false);
    }


    public void ToggleControls()
        {
        // count starts at 0, so the first press shows the tilt image; 1 is never used.
        if (count == 0)
        {
            count = 2;
            SteeringImag.SetActive(false);
            ArrowImag.SetActive(false);
            TiltImag.SetActive(true);
        }
        else if (count == 2)
        {
            count = 3;
            SteeringImag.SetActive(false);
            ArrowImag.SetActive(true);
            TiltImag.SetActive(false);
        }
        else if (count == 3)
        {
            count = 0;
            ArrowImag.SetActive(false);
            SteeringImag.SetActive(true);
            TiltImag.SetActive(false);
        }
        Debug.Log("counter" + count);

    }

    public void headLightsButton()
    {

    }


    public void hornButton()
    {
        // The horn plays only when it is not already sounding, so repeated presses do not restart
        // it. An object named hornsound must exist in the scene.
        if (GameObject.Find("hornsound").GetComponent<AudioSource>().isPlaying == false)
        {
            GameObject.Find("hornsound").GetComponent<AudioSource>().Play();


        }




    }
}

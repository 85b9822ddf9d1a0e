/*
 * When it starts, stores the RCC car controller and RCC_CameraConfig from the object tagged
 * Player. The race and gear handlers are public so UI button events can call them.
 */
using UnityEngine;

public class FWD_BWD_GearHandle : MonoBehaviour
{
    RCC_CarControllerV3 RccCarControlScript;
    RCC_CameraConfig RccCameraConfigScript;

    // Use this for initialization
    void Start()
    {
        // Both components come from the same object, so a Player-tagged object must exist when
        // Start runs.
        RccCarControlScript = GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>();
        RccCameraConfigScript = GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CameraConfig>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RaceButtonDown()
    {


    }

    public void RaceButtonUp()
    {

    }

    public void GearTogleButtonPressed ()
    {

    }


}

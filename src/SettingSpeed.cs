/*
 * Three seconds after Awake, finds the object tagged "Player" and sets its RCC_CarControllerV3 to
 * a maximum speed of 120 and a steering angle of 80.
 */
using UnityEngine;

public class SettingSpeed : MonoBehaviour
{

    RCC_CarControllerV3 RccCarControlScript;
    RCC_Camera RccCameraScript;
    //----------awake------------
    void Awake()
    {
        Invoke("Cal", 3);
    }
    //calling to set speed
    void Cal()
    {
        RccCarControlScript = GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>();
        
        RccCarControlScript.maxspeed = 120;
        RccCarControlScript.steerAngle = 80;
    }
}

/*
 * Sends TimeOver to the object named RCCCanvas whenever something tagged Player collides with this
 * object.
 */
using UnityEngine;

public class GameOverCollision : MonoBehaviour
{

    void OnCollisionEnter(Collision collision)
        {
        Debug.Log("trigger ho gya " + collision.gameObject.tag);
        if (collision.gameObject.tag=="Player")
        {

            GameObject.Find("RCCCanvas").SendMessage("TimeOver");

        }


    }



}

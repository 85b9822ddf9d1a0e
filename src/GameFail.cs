/*
 * Ends the run through UIHandler.TimeOver when the player or its collider enters this trigger,
 * unless HomeEntring is active.
 */
using UnityEngine;

public class GameFail : MonoBehaviour
{
    public GameObject HomeEntring;
    public UIHandler UIHandlerScript;

    void Start()
    {

    }


    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerCollider")
        {
            // While HomeEntring is active, entering this trigger has no effect.
            if (HomeEntring.gameObject.activeSelf == false)
            {
                UIHandlerScript.TimeOver();
            }

        }
    }
}

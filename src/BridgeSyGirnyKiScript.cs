using UnityEngine;

public class BridgeSyGirnyKiScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The object named SUV, or anything tagged PlayerCollider, entering this trigger ends the
    /// mission through TimeOver on RCCCanvas.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.name == "SUV" || other.gameObject.tag== "PlayerCollider") {
            GameObject.Find("RCCCanvas").SendMessage("TimeOver");

        }
            
    }
}

/*
 * Sends TimeOver to RCCCanvas when an object named SUV enters the trigger. The trigger object
 * destroys itself after 10.2 seconds.
 */
using UnityEngine;

public class GameOver : MonoBehaviour 
	{

	// Use this for initialization
	void Start () 
		{

		Destroy(this.gameObject, 10.2f);
		}
	
	void OnTriggerEnter(Collider other)
		{
		Debug.Log ("trigger ho gya " + other.gameObject.name);
		if (other.gameObject.name == "SUV") 
			{

			GameObject.Find ("RCCCanvas").SendMessage ("TimeOver");

			}
			

		}

	
	
	}

/*
 * Pauses the parent's splineMove while a collider tagged Player or Traffic is inside this trigger,
 * and resumes it on exit.
 */
using UnityEngine;
using SWS;

public class TrafficHandlerScript : MonoBehaviour {
	public splineMove sm;

	// Use this for initialization
	void Start () {
		sm = transform.parent.gameObject.GetComponent<splineMove> ();
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals ("Player") || other.gameObject.tag.Equals("Traffic")) {
			sm.Pause (0);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag.Equals ("Player") || other.gameObject.tag.Equals("Traffic")) {
			sm.Resume ();
		}
	}
}

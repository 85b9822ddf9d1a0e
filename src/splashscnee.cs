using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class splashscnee : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		StartCoroutine (nextscene ());
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	IEnumerator nextscene()
	{
		yield return new WaitForSeconds (0.2f);
		// This loads build index 1 after 0.2 seconds, so the menu must sit at that index.
		Application.LoadLevel (1);
	}
}

/*
 * Records passengers announced by DestroyPassenger and shows DummyPerson entries in order, one per
 * passenger, until the array runs out. Enabling resets both the list and the index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;


public class PassengerManager : MonoBehaviour {

	public List<GameObject> passengers;
	public GameObject[] DummyPerson;

	public int index;

	void OnEnable () {

		passengers = new List<GameObject> ();
		DestroyPassenger.OnAddPassenger += addPassenger;

		index = 0;
	}

	void OnDisable () {
		DestroyPassenger.OnAddPassenger -= addPassenger;
	}

	void addPassenger(GameObject obj){
		Debug.Log ("new passenger added : " + obj.name);
		passengers.Add (obj);
		if (index < DummyPerson.Length) {
			
			DummyPerson [index].SetActive (true);
			index++;
		}
	}
}

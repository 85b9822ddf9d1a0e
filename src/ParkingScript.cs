/*
 * Runs a parking zone. While the player stays inside the trigger a fill image grows, and entering
 * or leaving resets it. A full fill on a parking level raises OnObjectParked after three seconds.
 * Otherwise a bus-stop sequence plays the camera and door animations and walks each waiting
 * passenger off, one per second. It then closes the door, restores the player, activates NextPoint
 * and disables the zone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParkingScript : MonoBehaviour {

	public delegate void ObjectParked();
	public static event ObjectParked OnObjectParked;

	public Image ParkingImage;
	public GameObject animatedCam;
	public GameObject player;
	public GameObject animatedBus;
	public GameObject parkingFBX;
	/// <summary>
	/// Added on every trigger-stay physics step. At 0.02 the fill needs 50 steps, which is one
	/// second at the default 0.02 s fixed timestep.
	/// </summary>
	public float fillingSpeed = 0.02f;
	/// <summary>
	/// Set once and never cleared here, so the completion sequence runs only once.
	/// </summary>
	public bool isParked;

	public Vector3 rotaionOfBus,orignalRotaion;
	public GameObject people;
	public AudioSource doorSound;
	public GameObject NextPoint;
	public bool isParkingLevel;
	void Start () {
		ParkingImage.fillAmount = 0;
		if(!isParkingLevel){
			NextPoint.SetActive(false);
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals ("Player")) {

			ParkingImage.fillAmount=0;
		}
	}
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag.Equals ("Player")) {
			
			ParkingImage.fillAmount = ParkingImage.fillAmount + fillingSpeed;
			if (ParkingImage.fillAmount >= 1 && !isParked) {
			isParked=true;
			ParkingImage.enabled=false;
			parkingFBX.SetActive(false);
			if(!isParkingLevel){
				// The rotation is saved so that startMoving can restore it after the stop.
				orignalRotaion = player.transform.eulerAngles;
            player.transform.eulerAngles = rotaionOfBus;
			animatedCam.SetActive(true);
			animatedCam.GetComponent<Camera>().enabled=true;
			animatedCam.GetComponent<Animator>().Play("CamAnimation");
			animatedCam.GetComponent<Animator>().SetBool("CamAnim",true);
			StartCoroutine(openDoor(1f));
			}else{
				StartCoroutine(showLevelComplete());
			}
			// Freezes the bus in both branches. Only the bus-stop branch unfreezes it, in
			// startMoving.
			player.GetComponent<Rigidbody> ().isKinematic=true;
			}


		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag.Equals ("Player")) {

			ParkingImage.fillAmount=0;
		}
	}
	IEnumerator openDoor(float delay){
			yield return new WaitForSeconds(delay);
			doorSound.Play();
		    animatedBus.GetComponent<Animation>().Play("DoorOpen");
			yield return new WaitForSeconds(2f);
			animatedCam.GetComponent<Animator>().SetBool("CamAnim",false);
			yield return new WaitForSeconds(2f);
			StartCoroutine(startMoving());

	}
	/// <summary>
	/// Enables each passenger's movement one second apart. With 4 passengers, the door closes 6 s
	/// after the first one starts walking.
	/// </summary>
	IEnumerator startMoving(){
		GameObject[] waiting = new GameObject[people.transform.childCount];
		for (int i = 0; i < waiting.Length; i++) waiting [i] = people.transform.GetChild (i).gameObject;
		for (int i = 0; i < waiting.Length; i++) {
			waiting [i].GetComponent<DestroyPassenger> ().enabled = true;
			waiting [i].GetComponent<BoxCollider> ().enabled = true;
			waiting[i].GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled=true;
			waiting[i].GetComponent<Animation>().Play("walk");
			yield return new WaitForSeconds (1f);
		}

		yield return new WaitForSeconds (2f);
		animatedBus.GetComponent<Animation>().Play("DoorClose");
		doorSound.Play();
		player.transform.eulerAngles=orignalRotaion;
		animatedCam.GetComponent<Camera>().enabled=false;

		animatedCam.SetActive(false);
		player.GetComponent<Rigidbody>().isKinematic=false;
		NextPoint.SetActive(true);
		ParkingImage.fillAmount=0;
		ParkingImage.enabled=true;
		gameObject.SetActive(false);

	}

	IEnumerator showLevelComplete(){
		yield return new WaitForSeconds (3f);

		OnObjectParked();
		Debug.Log ("level complete ");

	}
}

/*
 * Runs the drop-off at a stop. While the Player stays in the trigger a parking image fills, and
 * when it is full the bus is turned to a set rotation and frozen, and an animated camera starts. A
 * chain of coroutines then opens the door, ends the camera animation, and walks each stored
 * passenger to a destination point one second apart, then reports level completion to the gameplay
 * script.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class DropPassengers : MonoBehaviour {
    public Image ParkingImage;
    public GameObject animatedCam;
    public GameObject player;
    public GameObject animatedBus;
    public GameObject parkingFBX;
    public bool isParked =false;
    public float fillingSpeed = 0.02f;
    public Vector3 rotaionOfBus;
    public Vector3 orignalRotaion;
    public GameObject[] DestinationPoints;
    public AudioSource doorSound;
    public GamePlayScript gameplay;
    public PassengerManager passengerManager;
	void Start () {
        ParkingImage.fillAmount = 0;
	}
	
	


    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag.Equals("Player"))
        {

            // Leaving and re-entering the trigger restarts the fill from zero.
            ParkingImage.fillAmount = 0;
           
        }


    }
    void OnTriggerStay(Collider other) {

        if (other.gameObject.tag.Equals("Player"))
        {
            // The fill grows on every OnTriggerStay call, so at 0.02 it takes 50 calls to reach 1.
            ParkingImage.fillAmount += fillingSpeed;


            // The trigger keeps firing after the fill is full, so isParked lets the sequence start
            // only once.
            if (ParkingImage.fillAmount >= 1 && !isParked)
            {
                isParked = true;
                ParkingImage.enabled = false;
                parkingFBX.SetActive(false);
                orignalRotaion = player.transform.eulerAngles;
                player.transform.eulerAngles = rotaionOfBus;
                animatedCam.SetActive(true);
                animatedCam.GetComponent<Camera>().enabled = true;
                animatedCam.GetComponent<Animator>().Play("CamAnimation");
                animatedCam.GetComponent<Animator>().SetBool("CamAnim", true);
                // Making the body kinematic stops physics from moving the bus during the sequence.
                player.GetComponent<Rigidbody>().isKinematic = true;
                StartCoroutine( openDoor(1f));
            }
        }

    }

    /// <summary>
    /// The delays add up: the door opens after delay seconds, the camera flag is cleared 2 seconds
    /// later, and unloading begins 2 seconds after that.
    /// </summary>
    IEnumerator openDoor(float delay) {

        yield return new WaitForSeconds(delay);
        doorSound.Play();
        animatedBus.GetComponent<Animation>().Play("DoorOpen");
        yield return new WaitForSeconds(2f);
        animatedCam.GetComponent<Animator>().SetBool("CamAnim", false);
        yield return new WaitForSeconds(2f);
        StartCoroutine(startDeploying());

    }

   
    IEnumerator startDeploying() {

        // The loop stops at whichever runs out first, passengers or destination points, so any
        // extra passengers stay hidden.
        for (int i =0; i < passengerManager.passengers.Count && i< DestinationPoints.Length; i++)
        {
            GameObject obj = passengerManager.passengers[i];
            obj.GetComponent<Collider>().enabled = false;
            // Each passenger appears 2 units below the bus and faces the way the bus faces.
            obj.transform.position = new Vector3(player.transform.position.x, player.transform.position.y - 2f, player.transform.position.z);
            obj.transform.eulerAngles = player.transform.eulerAngles;
            obj.GetComponent<AutoMoveAndRotate>().target = DestinationPoints[i].transform;
            obj.GetComponent<AutoMoveAndRotate>().enabled = true;
            obj.SetActive(true);
            obj.GetComponent<Animation>().Play("walk");
            yield return new WaitForSeconds(1f);
        }
        gameplay.LevelCompleted();
        
    }
    


}

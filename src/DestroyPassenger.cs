/*
 * While the Player stays in its trigger, the passenger clones itself, hands the clone to
 * OnAddPassenger subscribers, hides the clone and destroys itself.
 */
using UnityEngine;

public class DestroyPassenger : MonoBehaviour {

    public delegate void AddPassenger(GameObject obj);
    public static event AddPassenger OnAddPassenger;
    void Start () {
	
	}
	
    void OnTriggerStay(Collider other) {

        if (other.gameObject.tag.Equals("Player"))
        {
            GameObject passenger = Instantiate(this.gameObject, transform.position, transform.rotation);
            OnAddPassenger(passenger);
            passenger.SetActive(false);
            Destroy(this.gameObject);
        }


    }

}

using UnityEngine;

public class DestroyPassenger : MonoBehaviour {

    public delegate void AddPassenger(GameObject obj);
    public static event AddPassenger OnAddPassenger;
    void Start () {
	
	}
	
    void OnTriggerStay(Collider other) {

        if (other.gameObject.tag.Equals("Player"))
        {
            GameObject t = (GameObject)Instantiate(this.gameObject, transform.position, transform.rotation);
            OnAddPassenger(t);
            t.SetActive(false);
            Destroy(this.gameObject);
        }


    }

}

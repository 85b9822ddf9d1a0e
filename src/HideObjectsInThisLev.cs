using UnityEngine;

public class HideObjectsInThisLev : MonoBehaviour {

    public GameObject[] HideObjects;
	// Use this for initialization
	void Start ()
    {
        // Every listed object is turned off once, when this level starts.
        foreach(GameObject obj in HideObjects)
        {
            obj.SetActive(false);
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}

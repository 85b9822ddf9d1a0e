using UnityEngine;

public class ShowObjectsInThisLev : MonoBehaviour
{

    public GameObject[] showObjects;
    //---Start is called before the first frame update---
    void Start()
    {
        // Every listed object is turned on at level start, so they can be left off in the scene.
        foreach (GameObject Item in showObjects)
        {
            Item.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * At start, activates this object's first child only if ParentObject is itself active; the check
 * never runs again.
 */
using UnityEngine;

public class CheckParentObject : MonoBehaviour
{
    public GameObject ParentObject;

    void Start()
    {
        if(ParentObject.activeSelf == true)
        {
            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }


    void Update()
    {

    }
}

/*
 * Turns this object to face a target every frame. Start waits 0.8 seconds and then fetches the
 * TagretsOfArrow component from the object named "ArrowController". Update copies that script's
 * target while its own is unset, and then rotates to face it.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public GameObject ArrowJeep;
    public Transform target;
    public TagretsOfArrow TargetOfArrowScript;

    void Start()
    {
        Invoke("AssignObject", 0.8f);
    }


    void Update()
    {
        if (target == null && TargetOfArrowScript != null)
        {
            target = TargetOfArrowScript.target;
        }
        // Until both the script and its target exist, the rotation is left unchanged.
        if (target == null) return;

        Vector3 toTarget = target.position - transform.position;
        Quaternion targetRotation = Quaternion.LookRotation(toTarget);
        transform.rotation = targetRotation;
    }

    void AssignObject()
    {
        TargetOfArrowScript = GameObject.Find("ArrowController").GetComponent<TagretsOfArrow>();
    }


}

/*
 * When the car named "SUV" and tagged "Player" hits this object, pushes its Rigidbody along the
 * object's forward axis with a force of thrust, which Start fixes at 5.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]

public class ThrowingObject : MonoBehaviour
{
    public int thrust;
    public Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
        thrust = 5;
    }

    private void OnCollisionEnter(Collision coll)
    {
        Debug.Log("Name is "+coll.gameObject.name + "Tag is " + coll.gameObject.tag);
        if (coll.gameObject.name == "SUV"  && coll.gameObject.tag == "Player")
        {
            rb.AddForce(transform.forward * thrust);
        }
    }
}

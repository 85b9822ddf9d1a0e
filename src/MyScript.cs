/*
 * Three seconds after start, turns this object's CapsuleCollider into a trigger.
 */
using UnityEngine;

public class MyScript : MonoBehaviour
{
    void Start()
    {
        Invoke("Enabl",3f);
    }
    void Enabl()
    {
        gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
    }
}

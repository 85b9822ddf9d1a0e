/*
 * Spawns copies of prefab at Target's position and rotation. Start makes two at once, then one
 * more every two seconds after a one-second delay, with no limit on the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LandSlinding : MonoBehaviour
{
    public Transform prefab;
    public GameObject Target;

    // Use this for initialization
    void Start()
    {
        Instantiate(prefab, Target.transform.position, Target.transform.rotation);
        InvokeRepeating("Spawn", 1f, 2f);
        Instantiate(prefab, Target.transform.position, Target.transform.rotation);

    }

    void Spawn()
    {
        Instantiate(prefab, Target.transform.position, Target.transform.rotation);

    }
}

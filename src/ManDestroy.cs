using UnityEngine;

public class ManDestroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerCollider")
        {
            // Deactivated rather than destroyed, so the object can be enabled again later.
            this.gameObject.SetActive(false);

        }
    }
}

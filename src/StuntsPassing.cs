using UnityEngine;

public class StuntsPassing : MonoBehaviour
{
    public StuntsHandle StuntsHandleScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("colld with " + other.gameObject.name + " collision tag is " + other.gameObject.tag);
        if (other.gameObject.tag == "PlayerCollider")
        {
        StuntsHandleScript.OnOneStuntCompletion();
        // Each stunt ring reports to the handler and is removed 5 seconds later.
        Destroy(gameObject, 5);
            
        }
    }
}

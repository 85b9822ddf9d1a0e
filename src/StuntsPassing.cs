using UnityEngine;

public class StuntsPassing : MonoBehaviour
{
    public StuntsHandle StuntsHandleScript;
    bool IsPassed;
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
        if (other.gameObject.tag == "PlayerCollider" && !IsPassed)
        {
        IsPassed = true;
        StuntsHandleScript.OnOneStuntCompletion();
        // Each stunt ring reports to the handler once and is removed 5 seconds later.
        Destroy(gameObject, 5);
            
        }
    }
}

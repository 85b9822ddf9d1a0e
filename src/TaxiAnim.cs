using UnityEngine;

public class TaxiAnim : MonoBehaviour
{
    public float AnimMovmentSpeed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The spin is per frame and not scaled by deltaTime, so its speed depends on frame rate.
        transform.Rotate(0,AnimMovmentSpeed,0);
    }
}

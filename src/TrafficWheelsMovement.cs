using UnityEngine;

public class TrafficWheelsMovement : MonoBehaviour
{
    public int SpeedOfWheel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The spin is per frame and not scaled by deltaTime, so wheel speed depends on frame rate.
        transform.Rotate(SpeedOfWheel,0,0);
    }
}

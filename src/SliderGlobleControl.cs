using UnityEngine;

public class SliderGlobleControl : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // This hides the object 10 seconds after start, then checks again every 10 seconds.
        InvokeRepeating("Slideroff", 10, 10);
    }
    void Slideroff()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}

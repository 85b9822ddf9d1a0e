using UnityEngine;

public class ThisLevScriptHandler : MonoBehaviour
{
    /// <summary>
    /// Inside this class, the field named Time hides UnityEngine.Time.
    /// </summary>
    public GameObject Time;
    public  DigitalTimer DigitalTimerScript;
    public float MaxTimeForLev;
    // Start is called before the first frame update
    void Start()
    {
        Time.SetActive(true);
        // The limit is set before the timer is enabled, so the timer starts with this level's
        // time.
        DigitalTimerScript.MaxTime = MaxTimeForLev;
        DigitalTimerScript.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Enables AudioLisner when the saved "SoundOn" is 0, which is also the value when the key was
 * never set, and disables it otherwise.
 */
using UnityEngine;

public class SoundControllerInWholeGame : MonoBehaviour
{
    public AudioSource AudioLisner;
    void Awake()
    {
        if (PlayerPrefs.GetInt("SoundOn") == 0)
        {
            AudioLisner.enabled = true;
        }
        else
        {
            AudioLisner.enabled = false;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}

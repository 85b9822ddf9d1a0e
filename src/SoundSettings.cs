/*
 * Drives a sound settings dialogue from the saved "SoundOn" key, where 0 means sound on and 1
 * means off. Start applies the saved state to the on and off buttons, the AudioSource and the
 * global AudioListener pause. The toggle flips the key and all three together, and the other two
 * handlers only show or hide the dialogue.
 */
using UnityEngine;

public class SoundSettings : MonoBehaviour 
{
    public GameObject SoundSettingDialogue;
    public GameObject OnButton;
    public GameObject OffButton;
    /// <summary>
    /// Written by the toggle but not read anywhere in this class.
    /// </summary>
    bool isSoundOn = true;
    public AudioSource AudioLisner;
    //-------------
    void Start () 
    {
        SoundSettingDialogue.SetActive(false);
        // GetInt returns 0 for a missing key, so a first launch starts with sound on.
        if(PlayerPrefs.GetInt("SoundOn")==0)
        {
            OnButton.SetActive(true);
            OffButton.SetActive(false);
            AudioLisner.enabled = true;
            AudioListener.pause = false;
        }
        else
        {
         OnButton.SetActive(false);
            OffButton.SetActive(true);
            AudioLisner.enabled = false;   
            AudioListener.pause = true;
        }
	}
	
    //---------------------------------
	void Update () 
    {
		
	}
    //-------------------------------
    public void SoundOnOffButtonOnClick()
    {
        if(PlayerPrefs.GetInt("SoundOn")==0)
        {
            isSoundOn = false;
            OnButton.SetActive(false);
            OffButton.SetActive(true);
            PlayerPrefs.SetInt("SoundOn", 1);
            AudioListener.pause = true;
            AudioLisner.enabled = false;
        }
        else
        {
             isSoundOn = true;
            OnButton.SetActive(true);
            OffButton.SetActive(false);
            PlayerPrefs.SetInt("SoundOn", 0);
            AudioListener.pause = false;
            AudioLisner.enabled = true;
        }
    }
    ////--Done--------------
    public void DoneButtonOnClick()
    {
        SoundSettingDialogue.SetActive(false);
    }
    ////========================================
    public void SettingButtonOnClick()
    {
         SoundSettingDialogue.SetActive(true);
    }
	
}

/*
 * Shows a help message the first time the SUV enters this trigger. Help sets the text, shows the
 * dialogue and slows time almost to a stop.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpChangeTrigger : MonoBehaviour
{
    public string WhatYouWantToWrite;
    public GameObject HelpDialogue;
    public Text HelpingTextToChange;



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.name == "SUV")
        {
            Invoke("Help", 0f);
        }
    }

    void Help()
    {

        HelpingTextToChange.text = WhatYouWantToWrite;
        HelpDialogue.SetActive(true);
        // Time is slowed to nearly zero rather than exactly zero.
        Time.timeScale = 0.0001f;

        // Deactivating this trigger means the message appears only once.
        this.gameObject.SetActive(false);
    }
}

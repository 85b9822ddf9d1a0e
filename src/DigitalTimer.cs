/*
 * Counts CurrentTime down from a start value with a repeating invoke and shows it on a Text as two
 * two-digit fields. Each tick subtracts Interval, and TimeOver then checks for zero, cancels the
 * ticks and notifies the UIHandler. Start, Pause, Resume and Stop pair InvokeRepeating and
 * CancelInvoke with isRunning. This keeps the repeating tick from being scheduled twice.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DigitalTimer : MonoBehaviour
{

    public float MaxTime;
    public float CurrentTime;
    public float CurrentTimeSeconds;
    public string formatedTime;
    public Text TimerText;
    public UIHandler UIHandler;
    public bool isRunning;
    // how often is the timer updated
    float Interval = 7;



    void Start()
    {

        StartTimer(MaxTime);
    }



    //methods
    void TimerTickMS()
    {
        // Ticks fire every Interval/60 seconds (7/60, about 0.117 s) and remove 7 each time, so
        // CurrentTime drops by 60 per real second.
        CurrentTime -= Interval;
        TimeOver();
    }

    void Update()
    {
        CurrentTimeSeconds = CurrentTime / 60;
        formatedTime = GetTImeValueFormated();
        TimerText.text = GetTImeValueFormated();


    }

    public void ResetTimer()
    {

        CurrentTime = MaxTime;
    }

    string GetTImeValueFormated()
    {


        // CurrentTime is read as seconds, but only hours and minutes are shown; e.g. 3900 gives
        // "01:05".
        TimeSpan timespan = TimeSpan.FromSeconds(CurrentTime);

        return string.Format("{0:D2}:{1:D2}", timespan.Hours, timespan.Minutes);
    }



    public void StartTimer(float startTime)
    {
        // Cancelling first stops a restart from stacking a second repeating tick on top of the
        // running one.
        if (isRunning)
        {
            CancelInvoke("TimerTickMS");
        }
        Debug.Log("StartTimer " + startTime);
        InvokeRepeating("TimerTickMS", Interval / 60, Interval / 60);
        isRunning = true;
        CurrentTime = startTime;
        TimerText.text = GetTImeValueFormated();
    }

    public void StopTimer()
    {
        if (isRunning)
        {
            isRunning = false;

            CancelInvoke("TimerTickMS");
        }
    }
    public void TimeOver()
    {
        if (CurrentTime <= 0)
        {
            Debug.Log("Time's Up . . . . .. . . . .  .");
            CancelInvoke("TimerTickMS");
            UIHandler.TimeOver();
        }

    }
    public void PauseTimer()
    {
        if (isRunning)
        {

            isRunning = false;

            CancelInvoke("TimerTickMS");
        }
    }

    public void ResumeTimer()
    {

        // Resuming reschedules ticks from the current value, which pausing left untouched.
        if (!isRunning)
        {
            InvokeRepeating("TimerTickMS", Interval / 60, Interval / 60);
            isRunning = true;
        }
    }
}

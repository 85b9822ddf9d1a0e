using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When the player's SUV passes, each checkpoint shows the next one and then removes itself. The
/// one named "FinalPoint" only marks the lap as done.
/// </summary>
public class RaceChekPoints : MonoBehaviour
{

    public GameObject CurrentRaceCheckPoint;
    public GameObject NextRaceCheckPoint;
    /// <summary>
    /// Static: RaceWinnerDecide sets it back to false when a race starts, and reads it.
    /// </summary>
    public static bool IsPlayerCompeteTrackLoop = false;
    //-----------Start is called before the first frame update-------------
    void Start()
    {
        CurrentRaceCheckPoint.GetComponent<MapMarker>().isActive = true;
        NextRaceCheckPoint.SetActive(false);
        NextRaceCheckPoint.GetComponent<MapMarker>().isActive = false;
    }
    //------------OnTriggerEnter---------------------------
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "SUV" && other.gameObject.tag == "Player")
        {
            if (this.gameObject.name != "FinalPoint")
            {
                NextRaceCheckPoint.SetActive(true);
                NextRaceCheckPoint.GetComponent<MapMarker>().isActive = true;
                Destroy(this.gameObject);
            }
            else
            {
                IsPlayerCompeteTrackLoop = true;
            }

        }
    }
    //-----------Update is called once per frame-------------
    void Update()
    {

    }

}

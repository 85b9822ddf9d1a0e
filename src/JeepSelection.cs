using UnityEngine;

public class JeepSelection : MonoBehaviour
{
    public GameObject[] All_Taxies;
    public MapCanvasController MapCanvasControllerScript;
    void Awake()
    {
        // An unset SelectBus reads 0, so the first taxi is used. The index must lie within
        // All_Taxies.
        All_Taxies[PlayerPrefs.GetInt("SelectBus")].SetActive(true);
        MapCanvasControllerScript.playerTransform = All_Taxies[PlayerPrefs.GetInt("SelectBus")].gameObject.transform;

    }
}

using UnityEngine;

public class MainMenuHandler : MonoBehaviour
{

    // Use this for initialization
    
    
    void Start()
    {


    }

    public void LoadAdsTestSceneWithLoadingScreen()
    {
    }



    // Update is called once per frame
    void Update()
    {

    }


}

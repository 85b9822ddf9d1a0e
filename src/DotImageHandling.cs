/*
 * Switches between two dot objects based on the world x position of Content. Between 70 and 200
 * shows Dot1; between 0 and 70 shows Dot2.
 */
using UnityEngine;

public class DotImageHandling : MonoBehaviour
{
    public GameObject Dot1;
    public GameObject Dot2;

    public RectTransform Content;
    void Start()
    {
        Dot1.SetActive(true);
        Dot2.SetActive(false);


    }

    // Update is called once per frame
    void Update()
    {
        // At exactly 70, or at 200 and above or 0 and below, neither branch runs and the dots keep
        // their last state.
        if(Content.position.x < 200 && Content.position.x > 70)
        {
            Dot1.SetActive(true);
            Dot2.SetActive(false);

        }

        else if(Content.position.x < 70)
        {
            if (Content.position.x > 0)
            {
                Dot1.SetActive(false);
                Dot2.SetActive(true);

            }
        }


    }
}

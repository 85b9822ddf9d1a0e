/*
 * Shows the stored TotalCoinsEarned value in CoinsText and rereads it from PlayerPrefs every
 * frame, so changes other scripts make appear at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsMoney : MonoBehaviour
{
    public Text CoinsText;
    int TotalCoinsEarnedd;

    void Start()
    {
        if(TotalCoinsEarnedd >= 0)
        {
            TotalCoinsEarnedd = PlayerPrefs.GetInt("TotalCoinsEarned");
           


        }

        Debug.Log("Total Coins Earned are "+ PlayerPrefs.GetInt("TotalCoinsEarned"));
        
    }

    // Update is called once per frame
    void Update()
    {
        // TotalCoinsEarnedd holds the total read in Start. If that total was negative, for example
        // -20 after a Minus_Money call, this test fails and the text never updates.
        if (TotalCoinsEarnedd >= 0)
        {
            CoinsText.text = PlayerPrefs.GetInt("TotalCoinsEarned").ToString();
        }
    }
}

/*
 * Shows a congratulation message through DamageCar and adds EarnedMoney to the TotalCoinsEarned
 * total stored in PlayerPrefs.
 */
using UnityEngine;

public class AtEndGivingCoinsToPlayer : MonoBehaviour
{
    public DamageCar DamageCarScript;

    public void CoinsNwazing(int EarnedMoney)
    {
        DamageCarScript.EnablePlayerHelp(" Congratulation You Earnd $ " + EarnedMoney);
        PlayerPrefs.SetInt("TotalCoinsEarned", (PlayerPrefs.GetInt("TotalCoinsEarned") + EarnedMoney));

    }

    void Update()
    {

    }
}

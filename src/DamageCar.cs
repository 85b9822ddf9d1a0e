/*
 * Takes money when the car hits an object tagged Player and shows a help message near the player
 * for a set time. Start fixes the deduction at 20 and, after one second, finds the help panel
 * under the HelpNearPlayer-tagged object and hides it. Other scripts call EnablePlayerHelp to show
 * their own messages. Add_Money and Minus_Money change the TotalCoinsEarned total in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageCar : MonoBehaviour 
	{

	public GameObject HelpObjectNearPlayer;
	public Text HelpObjectNearPlayerText;
	public string CarDamgeHelp;
	public int Qty_To_Deduct;

	// Use this for initialization
	void Start () 
	{
		// This overrides any Inspector value, so each hit costs 20 coins.
		Qty_To_Deduct=20;
		Invoke("AssigingObject", 1f);
	}

	void AssigingObject()
	{
		// The panel is the first child of the tagged object, and its Text is the panel's first
		// child. EnablePlayerHelp needs both fields, so it relies on this having run.
		HelpObjectNearPlayer = GameObject.FindGameObjectWithTag("HelpNearPlayer").transform.GetChild(0).gameObject;
		HelpObjectNearPlayerText = HelpObjectNearPlayer.transform.GetChild(0).transform.GetComponent<Text>();
		HelpObjectNearPlayer.SetActive(false);
	}

	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("colld with "+collision.gameObject.name+" collision tag is "+collision.gameObject.tag);
		if (collision.gameObject.tag == "Player")
		{
			Minus_Money(Qty_To_Deduct);
			EnablePlayerHelp(CarDamgeHelp);
		}
	}
		
	public void EnablePlayerHelp(string HelpText)
	{
		HelpObjectNearPlayer.SetActive(true);
		HelpObjectNearPlayerText.text=HelpText;
		// Cancelling first restarts the five-second timer, so an older call cannot hide a newer
		// message early.
		CancelInvoke("DisablePlayerHelp");
		Invoke("DisablePlayerHelp", 5f);
	}

	void DisablePlayerHelp()
	{
		HelpObjectNearPlayer.SetActive(false);
	}

	public void Add_Money(int amount)
	{
		PlayerPrefs.SetInt("TotalCoinsEarned", (PlayerPrefs.GetInt("TotalCoinsEarned") + amount));
	}

	public void Minus_Money(int amount)
	{
		PlayerPrefs.SetInt("TotalCoinsEarned", (PlayerPrefs.GetInt("TotalCoinsEarned") - amount));

	}

}

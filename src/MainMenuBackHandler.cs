/*
 * Quits the application when Escape is pressed, which on Android is the back key. The public
 * methods open external pages with Application.OpenURL when menu buttons call them.
 */
using UnityEngine;

public class MainMenuBackHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {


	}

	// Update is called once per frame
	void Update () 
		{
		
		if (Input.GetKeyDown (KeyCode.Escape)) 
				{
			Debug.Log ("mainmenu Back");
			// In the editor, Quit is ignored, so the second log always prints there.
			Application.Quit ();
			Debug.Log ("mainmenu Back 2");


				}
		}


	/// <summary>
	/// Each of these handlers opens one fixed page and is meant to be wired to a button.
	/// </summary>
	public void facebook()
		{

		Application.OpenURL ("https://www.facebook.com/examplestudio");

		}

	public void googleplay()
		{
		Application.OpenURL ("https://plus.google.com/u/0/YOUR_GOOGLE_PLUS_ID");
		}

	public void twitter()
		{
		Application.OpenURL ("https://twitter.com/examplestudio");

		}

	public void rateus()
		{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.bussimulator.proparking");

		}

	public void morefun()
		{

		Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
		}





	}

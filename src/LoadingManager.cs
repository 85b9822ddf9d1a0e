/*
 * Loads the scene named LevelName in the background without activating it and mirrors progress on
 * a slider and a percentage label. At 0.9, where Unity holds a scene whose activation is off, the
 * wait text is swapped for a Play button. Clicking Play restores the time scale and lets the scene
 * activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour
{
	public string LevelName;
	public Slider loadingSlider;
	public Text loadingText;
	public GameObject PleaseWaitText;
	public GameObject PlayButton;
	private AsyncOperation asyncOper;
	void Awake()
	{
		PleaseWaitText.SetActive(true);
		PlayButton.SetActive(false);
	}
	void Start()
	{
		startLoading();
	}
	public void startLoading()
	{
		StartCoroutine(load());
	}
	IEnumerator load()
	{	
		asyncOper = Application.LoadLevelAsync(LevelName);
		// With activation off, progress stops at 0.9 until allowSceneActivation becomes true.
		asyncOper.allowSceneActivation = false;
		yield return asyncOper;
	}
	public void ActivateScene() { asyncOper.allowSceneActivation = true; }
	// Update is called once per frame
	void Update()
	{
		// Relies on asyncOper having been set by the coroutine started in Start.
		loadingSlider.value = asyncOper.progress;
		if (asyncOper.progress >= 0.9f)
		{
			loadingSlider.value = 1;
			Debug.Log("Loading");
			PleaseWaitText.SetActive(false);
			PlayButton.SetActive(true);
		}
			// The slider value becomes a rounded-up percentage; e.g. 0.452 shows "Loading 46 %".
			loadingText.text = "Loading " + Mathf.Ceil(loadingSlider.value * 100f) + " %";


	}
	public void PlayButtonOnClick()
	{
		Time.timeScale=1;
		ActivateScene();
	}
}

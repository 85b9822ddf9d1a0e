/*
 * Spawns copies of hazard in endless waves at a random x within plus or minus spawnValues.x and a
 * fixed y and z. It waits startWait first, spawnWait between spawns and waveWait between waves,
 * and shows a running score in scoreText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointsController : MonoBehaviour 
{
	public GameObject hazard;
	public Vector3 spawnValues;
	public int hazardCount;
	public float spawnWait;
	public float startWait;
	public float waveWait;

	public GUIText scoreText;
    int score;

	void Start ()
	{
		score = 0;
		UpdateScore ();
		StartCoroutine (SpawnWaves ());
        // hazardCount grows by one every 0.1 seconds. The for loop rereads it on every pass, so
        // later waves are longer and a running wave keeps growing.
        InvokeRepeating("Counting", 0.1f, 0.1f);
	}
    //----
    void Counting()
    {
        hazardCount = hazardCount + 1;
    }
	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);
		while (true)
		{
			for (int i = 0; i < hazardCount; i++)
			{
				Vector3 spawnPosition = new Vector3 (Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
				Quaternion spawnRotation = Quaternion.identity;
				Instantiate (hazard, spawnPosition, spawnRotation);
				yield return new WaitForSeconds (spawnWait);
			}
			yield return new WaitForSeconds (waveWait);
		}
	}
//----yese bola gya to point add hojaya ga --------------
	public void AddScore (int newScoreValue)
	{
		score += newScoreValue;
		UpdateScore ();
	}
    ///-------------yes thora update hoga text update kerna waste
	void UpdateScore ()
	{
		scoreText.text = "Score: " + score;
	}
}

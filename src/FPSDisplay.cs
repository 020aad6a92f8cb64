/*
 * Shows frames per second as the inverse of a smoothed frame time that moves 10% toward each new
 * deltaTime.
 */
using UnityEngine;
using UnityEngine.UI;



public class FPSDisplay : MonoBehaviour 
{
	float averageDeltaTime;

	public Text fpsDis;



	void Start () 
	{
		DontDestroyOnLoad(this);

	}

	void Update () 
	{
		averageDeltaTime += (Time.deltaTime - averageDeltaTime) * 0.1f;
		float fps = 1 / averageDeltaTime;
		fpsDis.text = "FPS:" + fps.ToString();
	}
}

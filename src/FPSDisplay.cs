using UnityEngine;
using UnityEngine.UI;



public class FPSDisplay : MonoBehaviour 
{
	float timeA;

	public Text fpsDis;



	void Start () 
	{
		DontDestroyOnLoad(this);

	}

	void Update () 
	{
		// A moving average of frame time; e.g. a 0.02 s average reads 50 FPS.
		timeA += (Time.deltaTime - timeA) * 0.1f;
		float fps = 1 / timeA;
		fpsDis.text = "FPS:" + fps.ToString();
	}
}

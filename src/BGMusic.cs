/*
 * Keeps the attached AudioSource set to the BG clip and restarts it on any frame where it is not
 * playing.
 */
using UnityEngine;

public class BGMusic : MonoBehaviour 
{
	public AudioClip BG;

	void Start () 
	{
	
	}

	void Update () 
	{
		gameObject.GetComponent<AudioSource>().clip = BG;

		if (!gameObject.GetComponent<AudioSource>().isPlaying)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
}

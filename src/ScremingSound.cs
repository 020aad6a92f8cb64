/*
 * Plays clips from aa one after another at random: wait plays the current clip, waits its length,
 * then picks the next clip and starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScremingSound : MonoBehaviour
{
    public AudioClip[] aa;
    // Start is called before the first frame update
    void Start()
    {
        // Int Random.Range excludes its upper bound, giving indices 0 to aa.Length - 1.
        gameObject.GetComponent<AudioSource>().clip = aa[Random.Range(0, aa.Length)];

        StartCoroutine(wait());
    }
    IEnumerator wait()
    {
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        yield return new WaitForSeconds(gameObject.GetComponent<AudioSource>().clip.length);
        gameObject.GetComponent<AudioSource>().clip = aa[Random.Range(0, aa.Length)];
        StartCoroutine(wait());
    }
}

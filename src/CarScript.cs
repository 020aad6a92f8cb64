/*
 * Runs a 14-second car intro: the AI group and the player are hidden and a separate camera is
 * shown while this object drives along the child waypoints of pathGroup. After that the player and
 * AI are restored and the component disables itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CarScript : MonoBehaviour
{
	public GameObject Player;
	public GameObject Cam;
	private int curWaypoint = 0;
	public GameObject AllAI;
	public Transform pathGroup;
	public List<Transform> path;

	private float minWaypointDistance = 4f;

	void Start()
	{
		AllAI.SetActive(false);
		Cam.SetActive(true);

		GetPath();
		Player.GetComponent<ThirdPerson>().Car();
		StartCoroutine(Wait());
	}

	void GetPath()
	{
		Transform[] PathTransforms =  pathGroup.GetComponentsInChildren<Transform>();
		path = new List<Transform>();

		foreach(Transform path_Element in PathTransforms)
		{
			if(path_Element != pathGroup.transform)
			{
				path.Add(path_Element);
			}
		}
	}

	void Update() 
	{
		float rotAmount = 0f;
		if(Vector3.Distance(transform.position, path[curWaypoint].position) <= minWaypointDistance)
		{
			// The index advances before the rotation is worked out, so the car turns toward the
			// next point as soon as it is within 4 units.
			curWaypoint++;	
		}
		transform.Translate(Vector3.forward * 9f * Time.deltaTime);
		Quaternion wantedRotation = Quaternion.LookRotation(path[curWaypoint].position - transform.position);

		// A factor of one per second turns the car by deltaTime of the remaining angle, for
		// example about 1.7% per frame at 60 FPS.
		rotAmount = Mathf.Min(1f * Time.deltaTime, 1f);
		transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotation, rotAmount);

	}

	IEnumerator Wait()
	{
		Player.SetActive(false);
		yield return new WaitForSeconds(14);
		Cam.SetActive(false);
		AllAI.SetActive(false);
		Player.SetActive(true);
		AllAI.SetActive(true);

		gameObject.GetComponent<CarScript>().enabled = false;

	}
}

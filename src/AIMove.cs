/*
 * Moves a NavMeshAgent between the child transforms of the object tagged AIPath, choosing a random
 * waypoint when a timer runs out or when the agent gets within 7 units of the current one. GetPath
 * has to run before Start reads path.Count. The object destroys itself when it is more than 70
 * units from the Player-tagged object or when it enters a Water-tagged trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIMove : MonoBehaviour
{

	private Transform pathGroup;
	private List<Transform> path;

	private int curWaypoint = 0;
	private float minWaypointDistance = 7f;
	public float time;
	public float wantedTime = 20f;

	private Transform target;

	public float speed = 3f;

	private NavMeshAgent agent;

	private int maxwaypoint;

	private GameObject Player;


	void Start()
	{
		pathGroup = GameObject.FindGameObjectWithTag("AIPath").transform;


		Player = GameObject.FindGameObjectWithTag("Player");
		GetPath();
		agent = GetComponent<NavMeshAgent>();
		maxwaypoint = path.Count;
		curWaypoint = Random.Range(0, maxwaypoint);
		target = path[curWaypoint].transform;
		agent.SetDestination(target.transform.position);
		agent.speed = speed;
	}

	void GetPath()
	{
		// GetComponentsInChildren also returns pathGroup's own Transform, so the loop skips it and
		// only descendants become waypoints.
		Transform[] PathTransforms =  pathGroup.GetComponentsInChildren<Transform>();
		path = new List<Transform>();

		foreach(Transform path_Element in PathTransforms)
		{
			if(path_Element != pathGroup.transform)
			{
				path.Add(path_Element);
			}
		}
		maxwaypoint = path.Count;
	}

	void Update()
	{
		time = time + Time.deltaTime;

		agent.SetDestination(target.transform.position);

		target = path[curWaypoint].transform;


		//Check if we are close enough to the next waypoint
		//If we are, proceed to follow the next waypoint
		if(time >= wantedTime)
		{
			curWaypoint = Random.Range(0, maxwaypoint);
			time = 0;
		}
		else if(Mathf.Abs(Vector3.Distance(path[curWaypoint].transform.position, transform.position)) < minWaypointDistance)
		{
			// Pushing the timer to its limit makes the first branch on the next frame pick a new
			// waypoint and reset the timer to zero.
			time = wantedTime;
		}



		if(Mathf.Abs(Vector3.Distance(Player.transform.position, transform.position)) > 70)
		{

			Destroy(gameObject);
		}


	}


	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.CompareTag("Water"))
		{
			Destroy(gameObject);
		}
	}
}

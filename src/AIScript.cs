/*
 * Does the same timed random waypoint wandering as AIMove, but the path list is assigned in the
 * Inspector instead of being gathered from a tagged group. Nothing here removes the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIScript : MonoBehaviour
{

	public List<Transform> path;

	private int curWaypoint = 0;
	private float minWaypointDistance = 7f;
	public float time;
	public float wantedTime = 10f;

	private Transform target;

	public float speed = 5f;

	private NavMeshAgent agent;

	private int maxwaypoint;


	void Start()
	{

		agent = GetComponent<NavMeshAgent>();
		maxwaypoint = path.Count;
		curWaypoint = Random.Range(0, maxwaypoint);
		target = path[curWaypoint].transform;
		agent.SetDestination(target.transform.position);
		agent.speed = speed;
	}

	void Update()
	{
		time = time + Time.deltaTime;

		// The destination uses the target stored on an earlier frame, and target is refreshed from
		// curWaypoint only after it, so a new pick reaches the agent one frame later.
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
			time = wantedTime;
		}

	} 
}

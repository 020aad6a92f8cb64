/*
 * Moves an object along a looping waypoint path with sideways steering from input. Start gathers
 * every descendant of pathGroup as a waypoint in hierarchy order; Update switches to the next
 * waypoint when within minWaypointDistance, eases the heading toward it, moves forward, then
 * shifts and rolls by the Horizontal axis. Trigger tags set forwardSpeed and show or hide the
 * object tagged Finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Slide : MonoBehaviour
{
    public Transform pathGroup;
    public List<Transform> path;
    public float minWaypointDistance = 5f;
    private int curWaypoint;
    private int maxWaypoint;
    public float forwardSpeed = 10f;
    public float horizontalSpeed = 20f;
    GameObject drops;
    // Start is called before the first frame update
    void Start()
    {
        GetPath();
        // FindGameObjectWithTag does not find inactive objects, so the reference is taken while it
        // is still active and kept for later.
        drops = GameObject.FindGameObjectWithTag("Finish");
        drops.SetActive(false);
    }

    void GetPath()
    {
        Transform[] pathTransforms = pathGroup.GetComponentsInChildren<Transform>();
        path = new List<Transform>();
        foreach (Transform waypoint in pathTransforms)
        {
            // GetComponentsInChildren also returns pathGroup's own transform, which is skipped so
            // it never becomes a waypoint.
            if (waypoint != pathGroup.transform) { path.Add(waypoint); }
        }
        maxWaypoint = path.Count;
    }

    // Update is called once per frame
    void Update()
    {
        float rotAmount = 0f;
        if (Vector3.Distance(transform.position, path[curWaypoint].position) <= minWaypointDistance)
        {
            // With 5 waypoints, reaching index 4 wraps back to 0, so the path loops.
            if (curWaypoint >= maxWaypoint - 1)
            {
                curWaypoint = 0;
            }
            else
            {
                curWaypoint++;
            }
        }
        Quaternion toRot = Quaternion.LookRotation(path[curWaypoint].position - transform.position);
        // Factor 3 × deltaTime, capped at 1; at 60 fps that is 0.05, closing about 5% of the turn
        // per frame.
        rotAmount = Mathf.Min(3f * Time.deltaTime, 1f);

        transform.rotation = Quaternion.Lerp(transform.rotation, toRot, rotAmount);
        transform.Translate(Vector3.forward * forwardSpeed * Time.deltaTime);
        float horizontal = Input.GetAxis("Horizontal") * horizontalSpeed;
        transform.Translate(Vector3.right * horizontal * Time.deltaTime);
        // Roll follows steering: full right input gives 20 × 3 = 60 degrees.
        transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, horizontal * 3f);
    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "SpeedFast")
        {
            forwardSpeed = 10;
            StopAllCoroutines();
            drops.SetActive(true);
        }
        if (collider.gameObject.tag == "SpeedMedium")
        {
            forwardSpeed = 7;
            // Medium speed hides the drops after 2 seconds, unless fast speed comes first and
            // shows them again.
            StartCoroutine(DropStop());
        }
        if (collider.gameObject.tag == "SpeedLow")
        {
            forwardSpeed = 4;
        }
    }
    IEnumerator DropStop()
    {
        yield return new WaitForSeconds(2f);
        drops.SetActive(false);
    }
}

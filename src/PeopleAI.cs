/*
 * Moves this body along a path toward target, using the Seeker for pathfinding. Start asks for a
 * first path and starts a coroutine that asks for a new one every 1/updateRate seconds.
 * OnPathComplete keeps each path that has no error and restarts it from its first waypoint.
 * FixedUpdate then pushes the Rigidbody2D toward or away from the current waypoint and moves to
 * the next waypoint once it is close enough.
 */
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Seeker))]
public class PeopleAI : MonoBehaviour
{
    public Transform target;

    private Seeker seeker;
    private Rigidbody2D rb;

    public Path path;
    public float updateRate = 2f;
    public float speed = 300f;
    public ForceMode2D fMode;
    // Variable to store the direciton you will go towards, so that you can update it to NPC's
    private Vector3 dir;

    [HideInInspector]
    public bool pathIsEnded = false;

    public float nextWaypointDistance = 5;

    private int currentWaypoint = 0;

    // Start is called before the first frame update
    void Start()
    {
        // This is where the Path finding begins
        seeker = GetComponent<Seeker>();
        rb = GetComponent<Rigidbody2D>();
        if (target == null)
        {
            return;
        }
        seeker.StartPath(transform.position, target.position, OnPathComplete);

        StartCoroutine(UpdatePath());
    }

    /// <summary>
    /// Each run asks for one path, waits, then starts a fresh copy of itself; with updateRate 2 the
    /// wait is 0.5 seconds.
    /// </summary>
    IEnumerator UpdatePath()
    {
        if(target == null)
        {
            yield break;
        }
        // path update function
        seeker.StartPath(transform.position, target.position, OnPathComplete);

        yield return new WaitForSeconds(1f / updateRate);
        StartCoroutine(UpdatePath());
    }

    public void OnPathComplete(Path p)
    {
        if(!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }

    }

    public void FixedUpdate()
    {
        if(target == null)
        {
            return;
        }

        if(path == null)
        {
            return;
        }
        // Once every waypoint is used, pathIsEnded is set, and later steps return early until a
        // new path resets currentWaypoint to 0.
        if(currentWaypoint >= path.vectorPath.Count)
        {
            if(pathIsEnded)
            {
                return;
            }
            pathIsEnded = true;
        }
        else
        {
            pathIsEnded = false;
            dir = (path.vectorPath[currentWaypoint] - transform.position).normalized;
            // The force grows with speed and the fixed step; with speed 300 and a 0.02 second step
            // it has size 6.
            dir *= speed * Time.fixedDeltaTime;

            // A P1 touch pushes toward the waypoint and a P2 touch pushes away; with neither flag
            // set, no force is added, but waypoints still advance by distance.
            if(gameObject.GetComponent<Transmission>().touchedByP1 == true)
                rb.AddForce(dir, fMode);
            else if (gameObject.GetComponent<Transmission>().touchedByP2 == true)
                rb.AddForce(-dir, fMode);

            float dist = Vector3.Distance(transform.position, path.vectorPath[currentWaypoint]);
            if (dist < nextWaypointDistance)
            {
                currentWaypoint++;
            }
        }
    }
}

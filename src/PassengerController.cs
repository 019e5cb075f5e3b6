using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A passenger walking along a route of points while its Rigidbody is kinematic, as the Movement
/// methods leave it; with physics back on it stands.
/// </summary>
public class PassengerController : MonoBehaviour
{
    /// <summary>
    /// The index of the point it walks to; past the last point it stands.
    /// </summary>
    [HideInInspector]
    public int currentWaypoint;
    [SerializeField]
    float speed = 3f;
    List<Transform> wayPoints = new List<Transform>();

    void Update()
    {
        if (!GetComponent<Rigidbody>().isKinematic || currentWaypoint >= wayPoints.Count)
        {
            return;
        }
        Vector3 target = wayPoints[currentWaypoint].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target)
        {
            currentWaypoint++;
        }
    }
    public void MovementTowardbus(List<Transform> points)
    {
        Walk(points);
    }
    /// <summary>
    /// Back along the points it walked in by, from currentWaypoint down to 0, then through stopSide.
    /// </summary>
    public void MovementOutwardFromBus(List<Transform> stopSide)
    {
        MovementOutwardFromBusAtMidStop(stopSide, wayPoints);
    }
    public void MovementOutwardFromBusAtMidStop(List<Transform> stopSide, List<Transform> points)
    {
        List<Transform> route = points.GetRange(0, currentWaypoint + 1);
        route.Reverse();
        route.AddRange(stopSide);
        currentWaypoint = 0;
        Walk(route);
    }
    void Walk(List<Transform> route)
    {
        wayPoints = route;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<BoxCollider>().isTrigger = true;
    }
}

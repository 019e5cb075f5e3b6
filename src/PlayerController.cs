using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bus. Entering a BusStop boards passengers at a pick stop, unloads the ones on board at a drop
/// stop, and lets new passengers off at a stop tagged "Mid".
/// </summary>
public class PlayerController : MonoBehaviour
{
    [HideInInspector]
    public bool isPessengerDrooped, sitPessenger, iSCutScene;
    public List<GameObject> allPessengerList = new List<GameObject>();

    /// <summary>
    /// Children of the bus, from outside the door to the aisle.
    /// </summary>
    [SerializeField]
    List<Transform> walkInPoints;
    [SerializeField]
    List<GameObject> seats;
    [SerializeField]
    float boardingTime;
    [SerializeField]
    Animator busDoor;

    void OnTriggerEnter(Collider col)
    {
        BusStop stop = col.GetComponent<BusStop>();
        if (stop == null)
        {
            return;
        }
        if (stop.CompareTag("Mid"))
        {
            stop.DropPessengerAtMidStop(walkInPoints);
        }
        else if (stop.isPick)
        {
            stop.isPlayer = true;
            stop.isInvokeSit = true;
            stop.ActivePlayers(walkInPoints, seats);
            Invoke("SitPessenger", boardingTime);
        }
        else
        {
            sitPessenger = false;
            stop.isPlayer = true;
            stop.DropPessenger(allPessengerList);
            isPessengerDrooped = true;
        }
    }
    void SitPessenger()
    {
        sitPessenger = true;
    }
    public void BusDoorOpen()
    {
        busDoor.SetTrigger("DoorOpen");
    }
}

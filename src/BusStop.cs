/*
 * Runs one bus stop's passenger sequence by polling flags in Update rather than acting inside its
 * public calls. ActivePlayers and DropPessenger only load lists and raise flags. The next Update
 * spawns or reuses passengers, gives them walk paths through PassengerController, and later seats,
 * hides or destroys them. Once OnTriggerStay has captured the player, its PlayerController is read
 * for drop and sit flags, and OnTriggerExit hands the psg list back to it. DropPessengerAtMidStop
 * runs a separate set, newPsg, which is destroyed seven seconds after it is sent walking.
 */
using System.Collections.Generic;
using UnityEngine;

public class BusStop : MonoBehaviour
{
    [HideInInspector]
    public bool isPick = true;

    [SerializeField]
    private GameController gameController;

    [SerializeField]
    private GameObject pessengerParent;

    [SerializeField]
    private GameObject[] PessengerArr;

    [HideInInspector]
    public GameObject player;

    [HideInInspector]
    public int NoofPassengers;
    [HideInInspector]
    public bool isPlayer, isInvokeSit;
    /// <summary>
    /// Child 0 of the stop; freshly generated passengers are lined up starting from this point.
    /// </summary>
    Transform Side;
    /// <summary>
    /// Current passenger set: for a pickup, the PessengerArr scene objects followed by three
    /// clones; for a drop, a copy of the list passed to DropPessenger.
    /// </summary>
    List<GameObject> psg;
    List<GameObject> newPsg;
    List<Transform> newWayPoints;
    List<Transform> walkInPoints;
    List<GameObject> seatsList;
    List<Transform> stopSide;
    bool isPessengerGenrate, isMoving, dropPessenger, isPessengersDroped, isMidStop;
    /// <summary>
    /// True until the first frame that seats passengers, so waypoint indices are written once per
    /// ActivePlayers or DropPessenger call instead of every frame.
    /// </summary>
    bool loopClose = true;
    /// <summary>
    /// Number of movement orders issued to psg and newPsg; once it reaches the list size, the
    /// matching branch in Update stops issuing them again.
    /// </summary>
    int count = 0, newCount;
    // Start is called before the first frame update
    void Start()
    {
        psg = new List<GameObject>();
        // Assumes the stop has at least one child; Update later reads children 0 to 2 as the
        // walk-out side.
        Side = this.transform.GetChild(0);
    }
    private void OnDisable()
    {
        // psg is created in Start, so this relies on Start having run before the object is
        // disabled.
        psg.Clear();
    }
    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            // Hiding is delayed six seconds, and the player's flag is cleared at once so the
            // Invoke is scheduled only once per drop.
            if (player.GetComponent<PlayerController>().isPessengerDrooped && !isPessengersDroped)
            {
                Invoke("PessengerDroped", 6f);
                player.GetComponent<PlayerController>().isPessengerDrooped = false;
            }
        }
        if (player != null)
        {
            if (player.GetComponent<PlayerController>().sitPessenger)
            {
                // Runs every frame while sitPessenger is set, pinning passenger i to seat i and
                // parenting it to the bus; seatsList needs at least psg.Count entries.
                for (int i = 0; i < psg.Count; i++)
                {
                    psg[i].transform.position = seatsList[i].transform.position;
                    psg[i].transform.rotation = seatsList[i].transform.rotation;
                    if (loopClose)
                    {
                        psg[i].GetComponent<PassengerController>().currentWaypoint = 5;
                    }
                    psg[i].transform.parent = player.transform;
                }
                loopClose = false;
                if (isInvokeSit)
                {
                    // Three seconds after seating starts, SitPessenger moves every passenger on to
                    // waypoint 7.
                    Invoke("SitPessenger", 3f);
                    isInvokeSit = false;
                }
            }
        }


        // The stop polls PlayerPrefs flags instead of being called; GameController clears them in
        // LateUpdate, after every stop has seen them.
        if (PlayerPrefs.GetInt("Restart") == 1)
        {
            RestartLevel();
        }
        if (PlayerPrefs.GetInt("NewPlay") == 1)
        {
            NextLevel();
        }
        if (isPessengerGenrate)
        {
            psg.Clear();
            for (int i = 0; i < PessengerArr.Length; i++)
            {
                psg.Add(PessengerArr[i]);
            }

            // The three clones are placed at Side, Side+(1,0,2) and Side+(2,0,4), all with Side's
            // rotation.
            Vector3 pos = Side.position;
            for (int i = 0; i < 3; i++)
            {
                GameObject original = PessengerArr[UnityEngine.Random.Range(0, PessengerArr.Length)];
                psg.Add(Instantiate(original, pos, Side.rotation));
                pos += new Vector3(1, 0, 2);
            }
            isPessengerGenrate= false;
            isMoving = true;
        }
        // Giving one order per passenger raises count to psg.Count, so this runs once per
        // ActivePlayers call.
        if (isMoving && count < psg.Count)
        {
            foreach (GameObject passenger in psg)
            {
                passenger.GetComponent<PassengerController>().MovementTowardbus(walkInPoints);
                count++;
            }
            isMoving = false;
        }
        // Mid-stop unloading takes priority: in a frame where it runs, the drop branch below waits
        // until the next frame.
        if (isMidStop && newCount < newPsg.Count)
        {
            // The stop's first three children are the walk-out points; both branches rebuild this
            // list each time they run.
            stopSide = new List<Transform>();
            for (int i = 0; i < 3; i++)
            {
                stopSide.Add(this.transform.GetChild(i));
            }
            // The starting waypoint is written only on the first pass, and only while loopClose is
            // still true.
            if (newCount == 0)
            {
                for (int i = 0; i < newPsg.Count; i++)
                {
                    if (loopClose)
                    {
                        newPsg[i].GetComponent<PassengerController>().currentWaypoint = 2;
                    }
                }
            }
            foreach (GameObject passenger in newPsg)
            {
                passenger.GetComponent<PassengerController>().MovementOutwardFromBusAtMidStop(stopSide,newWayPoints);
                newCount++;
            }
            isMidStop = false;
            // Gives the mid-stop passengers seven seconds to walk away before they are destroyed.
            Invoke("DestroyMidStopPassengers",7f);
        }
        else if (dropPessenger && count < psg.Count)
        {
            stopSide = new List<Transform>();
            for (int i = 0; i < 3; i++)
            {
                stopSide.Add(this.transform.GetChild(i));
            }
            // As with the mid-stop branch, waypoint 4 is set only before any walk-out order has
            // been given.
            if (count == 0)
            {
                for (int i = 0; i < psg.Count; i++)
                {
                    if (loopClose)
                    {
                        psg[i].GetComponent<PassengerController>().currentWaypoint = 4;
                    }
                }
            }
            foreach (GameObject passenger in psg)
            {
                passenger.GetComponent<PassengerController>().MovementOutwardFromBus(stopSide);
                count++;
            }
            dropPessenger = false;
        }
    }
    void OnTriggerStay(Collider col)
    {
        // Only the first contact after isPlayer is raised is recorded; stops tagged Mid never
        // capture the player.
        if(col.CompareTag("Player") && isPlayer && !gameObject.CompareTag("Mid"))
        {
            player = col.gameObject;
            isPlayer = false;
        }
    }
    void OnTriggerExit(Collider col)
    {
        
        if(col.CompareTag("Player") && !gameObject.CompareTag("Mid"))
        {
            // Replaces the player's list with this stop's current passengers each time the player
            // leaves, so the player holds the set last loaded here.
            col.gameObject.GetComponent<PlayerController>().allPessengerList.Clear();
            foreach (GameObject go in psg)
            {
                col.gameObject.GetComponent<PlayerController>().allPessengerList.Add(go);
            }
        }
    }
    void SitPessenger()
    {
        for (int i = 0; i < psg.Count; i++)
        {
            psg[i].GetComponent<PassengerController>().currentWaypoint = 7;
           
        }
    }
    /// <summary>
    /// Copies the caller's list into psg and resets count and loopClose, so the next Update gives
    /// walk-out orders and the next sit pass writes waypoints again.
    /// </summary>
    public void DropPessenger(List<GameObject> Pessengers)
    {
        count = 0;
        loopClose = true;
        dropPessenger = true;
        isPessengersDroped = false;
        psg.Clear();
        foreach (GameObject go in Pessengers)
        {
            psg.Add(go);
        }
    }
    /// <summary>
    /// Needs at least three waypoints, because index 2 is the spawn point. The spawn is lowered 0.5
    /// units and each clone is offset by (0.2,0,0.5); with waypoint z at 0, the clones stand at z
    /// 0, 0.5 and 1.
    /// </summary>
    public void DropPessengerAtMidStop(List<Transform> wayPoints)
    {
        newCount = 0;
        newWayPoints = new List<Transform>();
        foreach (Transform tr in wayPoints)
        {
            newWayPoints.Add(tr);
        }
        newPsg = new List<GameObject>();
        Vector3 pos = newWayPoints[2].position;
        pos = new Vector3(pos.x, pos.y - 0.5f, pos.z);
        for (int i = 0; i < 3; i++)
        {
            GameObject original = PessengerArr[UnityEngine.Random.Range(0, PessengerArr.Length)];
            newPsg.Add(Instantiate(original, pos, newWayPoints[2].rotation));
            pos += new Vector3(0.2f, 0, 0.5f);
        }
        isMidStop = true;
    }

    /// <summary>
    /// Hides the dropped passengers rather than destroying them, so RestartLevel or NextLevel can
    /// reuse them.
    /// </summary>
    void PessengerDroped()
    {
        for (int i = 0; i < psg.Count; i++)
        {
            psg[i].SetActive(false);
        }
        isPessengersDroped = true;

    }


    void DestroyMidStopPassengers()
    {
        for (int i = 0; i < newPsg.Count; i++)
        {
            Destroy(newPsg[i]);
        }
        newPsg.Clear();
    }

    /// <summary>
    /// Puts the three scene passengers back under pessengerParent at its first three children,
    /// restores their physics and sets waypoint 0, then destroys the three clones. psg must hold at
    /// least six entries, because index 3 is removed three times as the list shifts.
    /// </summary>
    void RestartLevel()
    {
        // A stop that holds no passengers has nothing to put back.
        if (this.gameObject.tag != "Mid" && player != null && psg.Count > 0)
        {
            count = 0;
            player.GetComponent<PlayerController>().sitPessenger = false;
            for (int i = 0; i < 3; i++)
            {
                psg[i].transform.parent = pessengerParent.transform;
                psg[i].transform.position = pessengerParent.transform.GetChild(i).position;
                psg[i].transform.rotation = pessengerParent.transform.GetChild(i).rotation;
            }
            // For i from 3 to 5 the index stays at 3: each pass destroys and removes the entry at
            // 3, so original entries 3, 4 and 5 go in turn.
            for (int i = 0; i < 6; i++)
            {
                if (i < 3)
                {
                    psg[i].GetComponent<Rigidbody>().isKinematic = false;
                    psg[i].GetComponent<Rigidbody>().useGravity = true;
                    psg[i].GetComponent<BoxCollider>().isTrigger = false;
                    psg[i].GetComponent<BoxCollider>().enabled = true;
                    psg[i].GetComponent<PassengerController>().currentWaypoint = 0;
                    psg[i].SetActive(true);
                }
                else
                {
                    psg[3].GetComponent<PassengerController>().currentWaypoint = 0;
                    psg[3].SetActive(true);
                    Destroy(psg[3]);
                    psg.Remove(psg[3]);
                }
            }
            psg.Clear();
        }
    }
    /// <summary>
    /// Performs the same reset as RestartLevel, then also hides the pick point and the drop point
    /// chosen by the OldCity and OldPath values in PlayerPrefs.
    /// </summary>
    void NextLevel()
    {
        // A stop that holds no passengers has nothing to put back.
        if (this.gameObject.tag != "Mid" && player != null && psg.Count > 0)
        {
            count = 0;
            player.GetComponent<PlayerController>().sitPessenger = false;
            for (int i = 0; i < 3; i++)
            {
                psg[i].transform.parent = pessengerParent.transform;
                psg[i].transform.position = pessengerParent.transform.GetChild(i).position;
                psg[i].transform.rotation = pessengerParent.transform.GetChild(i).rotation;
            }
            for (int i = 0; i < 6; i++)
            {
                if (i < 3)
                {
                    psg[i].GetComponent<Rigidbody>().isKinematic = false;
                    psg[i].GetComponent<Rigidbody>().useGravity = true;
                    psg[i].GetComponent<BoxCollider>().isTrigger = false;
                    psg[i].GetComponent<BoxCollider>().enabled = true;
                    psg[i].GetComponent<PassengerController>().currentWaypoint = 0;
                    psg[i].SetActive(true);
                }
                else
                {
                    psg[3].GetComponent<PassengerController>().currentWaypoint = 0;
                    psg[3].SetActive(true);
                    Destroy(psg[3]);
                    psg.Remove(psg[3]);
                }
            }
            
            gameController.pessengerPickPoints[PlayerPrefs.GetInt("OldCity")].gameObject.SetActive(false);
            gameController.cities[PlayerPrefs.GetInt("OldCity")].cityPath[PlayerPrefs.GetInt("OldPath")].pessengerDropPoint.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Copies both lists and raises isPessengerGenrate, so the next Update spawns the passengers
    /// and sends them along walkInPoints.
    /// </summary>
    public void ActivePlayers(List<Transform> wayPoints, List<GameObject> seats)
    {
        isPessengerGenrate= true;
        count = 0;
        loopClose = true;
        walkInPoints = new List<Transform>();
        seatsList = new List<GameObject>();
        foreach(Transform tr in wayPoints)
        {
            walkInPoints.Add(tr);
        }
        foreach(GameObject go in seats)
        {
            seatsList.Add(go);
        }
    }
}

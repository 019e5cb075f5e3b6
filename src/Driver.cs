/*
 * Plays the driver's walk-up cutscene. The walk starts one second after Start. Reaching a
 * DriverPoint trigger opens the door, fades the screen and finally swaps this walking driver for
 * the point's child.
 */
using UnityEngine;

public class Driver : MonoBehaviour
{
    [SerializeField]
    Animator driverAnim, camFade;

    [HideInInspector]
    public bool iSDoorClose;

    Transform driver;
    FadeCamera cam;

    PlayerController pController;
    [SerializeField]
    GameObject buttonCanvus;
    // Start is called before the first frame update
    void Start()
    {
        pController = FindObjectOfType<PlayerController>();
        pController.iSCutScene = true;
        cam = FindObjectOfType<FadeCamera>();
        iSDoorClose = false;
        Invoke("Walking",1f);
        buttonCanvus.SetActive(false);
    } 
    void Walking()
    {
        driverAnim.SetTrigger("Walking");
    }
    /// <summary>
    /// Timing from contact: the bus door opens at 1 s, the fade starts at 1.2 s and is released at
    /// 5 s. At 0.2 alpha per second, the screen reaches about 0.76 alpha before clearing.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("DriverPoint"))
        {
            driver = col.gameObject.transform.GetChild(0);
            driverAnim.SetTrigger("DoorOpen");
            Invoke("DoorOpen", 1f);
            Invoke("FadeCameraOn", 1.2f);
            iSDoorClose = true;
            Invoke("FadeCameraOff", 5f);
        }
    }
    void FadeCameraOn()
    {
        camFade.SetBool("isTrue", true);
        cam.IsFadeOn = true;
    }
    void FadeCameraOff()
    {
      
        driver.gameObject.SetActive(true);
        camFade.SetBool("isTrue", false);
        cam.IsFadeOn = false;
        this.gameObject.SetActive(false);
    }
    void DoorOpen()
    {
        pController.BusDoorOpen();
    }
}

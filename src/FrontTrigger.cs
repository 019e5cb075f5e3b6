/*
 * Stops a spline-driven vehicle while a Player or Traffic collider is inside its trigger and
 * restarts it half a second after one leaves, keeping the vehicle's tilt fixed.
 */
using UnityEngine;

public class FrontTrigger : MonoBehaviour
{
    /// <summary>
    /// -1 means idle, and a positive value counts down. Landing between -1 and 0 fires the resume
    /// once; for example, 0.5 minus 0.016 steps ends near -0.004.
    /// </summary>
    private float delay = -1;
    private Vector3 initRotation;

    private void Start()
    {
        initRotation = transform.eulerAngles;
    }

    private void Update()
    {
        if (delay < 0 && delay > -1)
        {
            gameObject.GetComponent<SWS.splineMove>().Resume();
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            var wheels = gameObject.GetComponentsInChildren<WheelRotation>();

            foreach (var wheel in wheels)
            {
                wheel.enabled = true;
            }
            delay = -1;
        }

        if (delay > 0)
        {
            delay -= Time.deltaTime;
        }
    }

    private void LateUpdate()
    {
        // Only yaw follows movement; pitch and roll are reset to their starting values every
        // frame.
        initRotation.y = transform.eulerAngles.y;
        transform.eulerAngles = initRotation;
    }

    void OnTriggerStay(Collider other)
    {
      
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Traffic")
        {

            gameObject.GetComponent<SWS.splineMove>().Pause(0);
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            var wheels = gameObject.GetComponentsInChildren<WheelRotation>();

            foreach (var wheel in wheels)
            {
                wheel.enabled = false;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Traffic")
        {
            delay = 0.5f;
        }
    }
}

using UnityEngine;

/// <summary>
/// Turns its wheel about its axle each frame; disabling it stops the wheel.
/// </summary>
public class WheelRotation : MonoBehaviour
{
    [SerializeField]
    float speed = 360f;

    void Update()
    {
        transform.Rotate(speed * Time.deltaTime, 0, 0);
    }
}

// Stand-in for the SWS (Simple Waypoint System) asset's splineMove, which moves traffic here: a small working
// replacement written from its one caller, FrontTrigger. It moves its object along its path points at its speed,
// from one to the next and round again.
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        [SerializeField]
        List<Transform> pathPoints = new List<Transform>();
        [SerializeField]
        float speed = 5f;
        int next;
        bool paused;

        void Update()
        {
            if (paused || pathPoints.Count == 0)
            {
                return;
            }
            Vector3 target = pathPoints[next].position;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (transform.position == target)
            {
                next = (next + 1) % pathPoints.Count;
            }
        }
        /// <summary>Halts until Resume, whatever the seconds.</summary>
        public void Pause(float seconds)
        {
            paused = true;
        }
        public void Resume()
        {
            paused = false;
        }
    }
}

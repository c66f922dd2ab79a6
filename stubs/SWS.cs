// Stand-in for the Simple Waypoint System mover: walks its transform along straight segments between waypoints.
using UnityEngine;

namespace SWS
{
    /// <summary>
    /// Moves its transform from waypoint to waypoint at speed units per second, stopping at the
    /// last one.
    /// </summary>
    public class splineMove : MonoBehaviour
    {
        /// <summary>World positions to visit, set before StartMove.</summary>
        public Vector3[] waypoints;
        /// <summary>Units per second.</summary>
        public float speed;
        /// <summary>House this mover belongs to; only stored.</summary>
        public int HouseID;

        [System.NonSerialized]
        private int _next;
        [System.NonSerialized]
        private bool _moving;
        [System.NonSerialized]
        private bool _paused;

        /// <summary>Puts the transform on the first waypoint and starts moving.</summary>
        public void StartMove()
        {
            transform.position = waypoints[0];
            _next = 1;
            _moving = true;
            _paused = false;
        }

        /// <summary>Stops moving until Resume.</summary>
        public void Pause()
        {
            _paused = true;
        }

        /// <summary>Continues after Pause.</summary>
        public void Resume()
        {
            _paused = false;
        }

        /// <summary>Sets the speed.</summary>
        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        void Update()
        {
            if (!_moving || _paused)
                return;
            float step = speed * Time.deltaTime;
            while (step > 0f && _next < waypoints.Length)
            {
                Vector3 position = transform.position;
                float distance = Vector3.Distance(position, waypoints[_next]);
                if (distance <= step)
                {
                    transform.position = waypoints[_next];
                    step -= distance;
                    _next++;
                }
                else
                {
                    transform.position = position + (waypoints[_next] - position) * (step / distance);
                    step = 0f;
                }
            }
            if (_next >= waypoints.Length)
                _moving = false;
        }
    }
}

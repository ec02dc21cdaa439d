// Stand-in for the SWS waypoint package: PathManager holds a path's waypoints; splineMove walks its
// transform from one waypoint to the next at its speed and, at the last one, raises pathEnd, the
// event a scene wires as the package's inspector events are wired.
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints;
	}

	public class splineMove : MonoBehaviour
	{
		public PathManager pathContainer;
		public float speed = 5f;
		public UnityEvent pathEnd = new UnityEvent();
		int next = -1;
		float pausedUntil;

		public void StartMove()
		{
			transform.position = pathContainer.waypoints[0].position;
			next = 1;
			pausedUntil = 0f;
		}

		// Zero seconds pause until Resume.
		public void Pause(float seconds = 0f)
		{
			pausedUntil = seconds > 0f ? Time.time + seconds : float.PositiveInfinity;
		}

		public void Resume()
		{
			pausedUntil = 0f;
		}

		public void Stop()
		{
			next = -1;
		}

		public void ChangeSpeed(float value)
		{
			speed = value;
		}

		void Update()
		{
			if (next < 0 || Time.time < pausedUntil)
				return;
			Vector3 target = pathContainer.waypoints[next].position;
			Vector3 way = target - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude > step)
			{
				transform.position = transform.position + way / way.magnitude * step;
				return;
			}
			transform.position = target;
			if (++next < pathContainer.waypoints.Length)
				return;
			next = -1;
			pathEnd.Invoke();
		}
	}
}

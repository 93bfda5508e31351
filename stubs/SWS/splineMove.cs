// Stand-in for the SWS waypoint movement library (outside code): moves its object through a PathManager's waypoints at speed, facing its way.
using UnityEngine;

namespace SWS {
	public class splineMove : MonoBehaviour {
		public float speed = 5;
		Transform[] points;
		int next;

		public void SetPath (PathManager path) {
			points = path.waypoints;
			next = 1;
			if (points.Length > 0) transform.position = points[0].position;
		}

		void Update () {
			float step = speed * Time.deltaTime;
			while (points != null && next < points.Length && step > 0) {
				Vector3 target = points[next].position, dir = target - transform.position;
				float d = dir.magnitude;
				if (d > 1e-4f) transform.rotation = Quaternion.LookRotation(dir);
				if (d > step) { transform.position += dir * (step / d); return; }
				transform.position = target;
				step -= d;
				next++;
			}
		}
	}
}

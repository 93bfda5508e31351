// Stand-in for the SWS waypoint movement library (outside code): a path whose children are its waypoints, in order.
using UnityEngine;

namespace SWS {
	public class PathManager : MonoBehaviour {
		public Transform[] waypoints {
			get {
				Transform[] w = new Transform[transform.childCount];
				for (int i = 0; i < w.Length; i++) w[i] = transform.GetChild(i);
				return w;
			}
		}
	}
}

using UnityEngine;

public static class MissionScene {
	public static void Build () {
	}
}

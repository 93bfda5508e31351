using UnityEngine;

/// <summary>
/// Scene 0: the loader, whose only object opens the main menu.
/// </summary>
public static class LoaderScene {

	public static void Build () {
		new GameObject("GameLoader").AddComponent<GameLoader>();
	}
}

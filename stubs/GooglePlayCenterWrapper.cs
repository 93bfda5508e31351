// Stand-in for the game services sign-in (outside code, not rebuilt): never signed in by itself; only a test's own call sets signedIn and raises the event.
using System;
using UnityEngine;

public static class GooglePlayCenterWrapper {
	public const string leaderboard_kill_board = "leaderboard_kill_board";
	public static Action onSignInSucceededEvent;
	public static bool signedIn;

	public static bool isSignedIn () { return signedIn; }
	public static void beginSignIn () { Debug.Log("Game services: sign-in is not available here"); }
	public static void showAcievements () { Debug.Log("Game services: achievements would be shown"); }
	public static void showLeaderboard (string id) { Debug.Log("Game services: leaderboard " + id + " would be shown"); }
}

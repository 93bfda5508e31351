// Stand-in for the Unity engine (host, not rebuilt): RuntimePlatform and NetworkReachability.
namespace UnityEngine {
	public enum RuntimePlatform { IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}

// Stand-in for the Unity engine (host, not rebuilt): the inspector attribute HideInInspector.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute {}
}

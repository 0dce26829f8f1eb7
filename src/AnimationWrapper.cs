using UnityEngine;

/// <summary>
/// Lifecycle phases of an animation.
/// </summary>
public enum eAnimationState
{
	Init,
	Update,
	Stop,

	End,
}

/// <summary>
/// How playback continues after reaching the end.
/// </summary>
public enum eAnimationMethod
{
	None,
	PingPong,
	Loop,
}

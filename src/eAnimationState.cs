/*
 * Animation lifecycle states, running in order from Init through Update and Stop to End.
 */
using UnityEngine;

public enum eAnimationState
{
	Init,
	Update,
	Stop,

	End,
}

/*
 * Layout anchor choices around the edges and centre, with None meaning no anchoring.
 */
using UnityEngine;


public enum eNLayoutMethod
{
	None,
	TopLeft,
	TopCenter,
	TopRight,	
	RightCenter,
	RightBottom,
	BottomCenter,
	LeftBottom,
	LeftCenter,
	Center,
	
}

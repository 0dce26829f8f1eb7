/*
 * Turns touch input into movement and rotation of a target transform: one finger drags it in the
 * camera's view plane, and two fingers tilt it about its local x and z axes. Offsets accumulate in
 * m_MoveX/Y and m_RotX/Y and are clamped to the configured ranges. They are always applied
 * relative to the position and rotation captured by SetTarget, so SetTarget must run before
 * gestures take effect. Input is ignored while NWindowMgr reports an active or queued modal
 * window.
 */
using UnityEngine;

[System.Serializable]
public class NLimtRange
{
	/// <summary>
	/// Default clamp range, used for both move offsets and angles.
	/// </summary>
	public float Min = -45f;
	public float Max = 45f;
}
//----------------------------------------
[System.Serializable]
public class NZoomProp
{
	public float m_MinFov = 60f;
	public float m_MaxFov = 90f;
	public float m_Speed = 1f;
}
//----------------------------------------
[System.Serializable]
public class NRotationProp
{
	public float m_Speed = 0.25f;
	public NLimtRange m_AngleX = new NLimtRange();
	public NLimtRange m_AngleY = new NLimtRange();
}
//----------------------------------------
[System.Serializable]
public class NMoveProp
{
	/// <summary>
	/// World units per screen pixel of drag. Example: 100 px at 0.003 moves 0.3 units.
	/// </summary>
	public float m_Speed = 0.003f;
	public NLimtRange m_MoveX = new NLimtRange();
	public NLimtRange m_MoveY = new NLimtRange();
}
//----------------------------------------
public class NTouchJessture : MonoBehaviour 
{
	public Camera m_Camera;
	public Transform m_Target;
	/// <summary>
	/// Seconds a gesture must last before its deltas are applied. Earlier deltas are read and
	/// discarded.
	/// </summary>
	public float m_DelayTime = 0.5f;
	public NRotationProp m_Rotation = new NRotationProp();
	public NMoveProp m_Move = new NMoveProp();

	private float m_RotX = 0f;
	private float m_RotY = 0f;
	/// <summary>
	/// Vector2.zero marks "no previous sample", so a touch exactly at screen (0,0) is treated as
	/// unset.
	/// </summary>
	private Vector2 m_PrevRot = Vector2.zero;
	private Vector3 m_OriginRot = Vector3.zero;
	private float m_StartRotTime = 0f;

	private float m_MoveY = 0f;
	private float m_MoveX = 0f;

	private Vector2 m_PrevMove = Vector2.zero;
	private Vector3 m_OriginMov = Vector3.zero;
	private float m_StartMovTime = 0f;

	private NWindowMgr m_WindowMgr;
	//----------------------------------------
	void Awake()
	{
		if(m_Camera == null)
			m_Camera = Camera.main;

		m_WindowMgr = NTool.GetWindowMgr();
	}
	public void SetTarget(Transform Obj)
	{
		m_Target = Obj;
		m_Target.position = Obj.position;
		m_OriginMov = Obj.position;
		m_OriginRot = Obj.localRotation.eulerAngles;
	}
	void Update() 
	{
		if(m_WindowMgr.hasModalWindow())
		    return;

		if(m_Target == null)
			return;

		if(Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began)
			{
				m_StartMovTime = Time.time;
				m_PrevMove = Vector2.zero;
				m_StartRotTime = Time.time;
				m_PrevRot = Vector2.zero;
			}
			else if(touch.phase == TouchPhase.Moved)
			{
				if(m_Target != null)
				{
					// The first Moved sample only records the position and restarts the delay
					// timer, so the target does not jump from the touch-down point.
					if(m_PrevMove == Vector2.zero)
					{
						m_PrevMove = touch.position;
						m_StartMovTime = Time.time;
						return;
					}
					Vector2 touchPos = touch.position;
					float tmpX = ((touchPos.x - m_PrevMove.x)) * m_Move.m_Speed;
					float tmpY = ((touchPos.y - m_PrevMove.y)) * m_Move.m_Speed;
					m_PrevMove = touchPos;
					
					// m_PrevMove keeps advancing during the delay, so early drag is dropped rather
					// than applied later.
					if(m_StartMovTime + m_DelayTime < Time.time)
					{
						m_MoveX += tmpX;
						m_MoveY += tmpY;
						m_MoveX = Mathf.Clamp(m_MoveX, m_Move.m_MoveX.Min, m_Move.m_MoveX.Max);
						m_MoveY = Mathf.Clamp(m_MoveY, m_Move.m_MoveY.Min, m_Move.m_MoveY.Max);
						// TransformDirection turns the offset into world space along the camera's
						// right and up axes.
						m_Target.position = m_OriginMov + m_Camera.transform.TransformDirection(m_MoveX, m_MoveY, 0f);                    
					}
				}
			}
			else if(touch.phase == TouchPhase.Ended)
			{
				m_StartMovTime = Time.time;
				m_PrevMove = Vector2.zero;
				m_StartRotTime = Time.time;
				m_PrevRot = Vector2.zero;
			}
		}
		else if(Input.touchCount == 2)
		{
			Touch touch_0 = Input.GetTouch(0);
			Touch touch_1 = Input.GetTouch(1);
			
			if(touch_0.phase == TouchPhase.Began || touch_1.phase == TouchPhase.Began)
			{
				// With the move timer at 0, a later one-finger drag that continues without a new
				// Began passes the delay check at once.
				m_StartMovTime = 0f;
				m_PrevMove = Vector2.zero;
				m_StartRotTime = Time.time;
				m_PrevRot = Vector2.zero;
			}
			else if(touch_0.phase == TouchPhase.Moved && touch_1.phase == TouchPhase.Moved)
			{
				if(m_Target != null)
				{
					if(m_PrevRot == Vector2.zero)
					{
						m_PrevRot = touch_0.position;
						m_StartRotTime = Time.time;
						return;
					}
					
					Vector2 touchPos = touch_0.position;
					// Rotation speed is degrees per pixel. Example: 40 px sideways at 0.25 gives
					// 10 degrees.
					float tmpX = ((touchPos.x - m_PrevRot.x)) * m_Rotation.m_Speed;
					float tmpY = ((touchPos.y - m_PrevRot.y)) * m_Rotation.m_Speed;
					m_PrevRot = touchPos;
					
					if(m_StartRotTime + m_DelayTime < Time.time)
					{
						m_RotX += tmpX;
						m_RotY += tmpY;
						m_RotX = Mathf.Clamp(m_RotX, m_Rotation.m_AngleX.Min, m_Rotation.m_AngleX.Max);
						m_RotY = Mathf.Clamp(m_RotY, m_Rotation.m_AngleY.Min, m_Rotation.m_AngleY.Max);
						
						// Vertical drag tilts about x, and horizontal drag tilts about z with the
						// sign flipped. The y angle is always set to 0, which drops any original y
						// rotation.
						m_Target.localRotation = Quaternion.Euler(m_OriginRot.x + m_RotY, 0f, m_OriginRot.z - m_RotX);
					}
				}
			}
			else if(touch_0.phase == TouchPhase.Ended || touch_1.phase == TouchPhase.Ended)
			{
				m_StartMovTime = 0f;
				m_PrevMove = Vector2.zero;
				m_StartRotTime = 0f;
				m_PrevRot = Vector2.zero;
			}
		}
	}
	public void Reset()
	{
		// Does not restore the target's transform. It only zeroes the offsets and drops the
		// target.
		m_MoveY = 0f;
		m_MoveX = 0f;
		m_RotX = 0f;
		m_RotY = 0f;
		m_Target = null;
	}
}

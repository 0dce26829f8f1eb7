/*
 * Lets the user drag a target in 3D with the mouse: holding the left button moves it in the
 * camera's view plane, and holding the right button rotates it. Offsets and angles build up from
 * mouse deltas, are clamped to the configured ranges, and are always applied to the pose captured
 * by SetTarget. Input is ignored while the window manager reports a modal window.
 */
using UnityEngine;

public class NMouseJessture : MonoBehaviour
	{
	[SerializeField]
	public NZoomProp	m_Zoom			= new NZoomProp();
	[SerializeField]
	public NMoveProp	m_Move			= new NMoveProp();
	/// <summary>
	/// Position captured by SetTarget; the move offset is always added to this, never to the
	/// current position.
	/// </summary>
	private Vector3	m_OriginMov	= Vector3.zero;
	[SerializeField]
	public NRotationProp	m_Rotation		= new NRotationProp();
	private Vector3	m_OriginRot	= Vector3.zero;

	public Camera		m_Camera;
	public Transform	m_Target;
	
	private bool	m_bLeftMouseClick		= false;
	private bool	m_bRightMouseClick		= false;
	/// <summary>
	/// Running totals of scaled mouse movement since the last Reset, kept within the clamp ranges.
	/// </summary>
	private float	m_MoveY					= 0;
	private float	m_MoveX					= 0;
	private float	m_RotX					= 0;
	private float	m_RotY					= 0;

	private NWindowMgr		m_WindowMgr		= null;
	
	// Use this for initialization
	void Awake()
		{
		if (m_Camera == null)
			m_Camera = Camera.main;

		// Update calls this manager on every frame, so it must be found here.
		m_WindowMgr = NTool.GetWindowMgr();
		}

	public void SetTarget(Transform Obj)
		{
		m_Target = Obj;
		// Obj must not be null, because its position and rotation are read directly.
		m_Target.position = Obj.position;
		
		m_OriginMov = Obj.position;
		m_OriginRot = Obj.localRotation.eulerAngles;
		}

	// Update is called once per frame
	void Update()
		{
		// The left button (0) moves the target and the right button (1) rotates it.
		if (Input.GetMouseButtonDown(0))
			m_bLeftMouseClick = true;

		if (Input.GetMouseButtonDown(1))
			m_bRightMouseClick = true;

		if (m_bLeftMouseClick && Input.GetMouseButtonUp(0))
			m_bLeftMouseClick = false;

		if (m_bRightMouseClick && Input.GetMouseButtonUp(1))
			m_bRightMouseClick = false;

		// 모달윈도우 출력 시 입력제한
		if (m_WindowMgr.hasModalWindow() == true)
			return;

		if (m_Target == null)
			return;

		if (m_bLeftMouseClick && m_Target != null)
			{
			// For example, with a speed of 0.1 and a Mouse X of 5 in a frame, m_MoveX grows by 0.5
			// before clamping.
			m_MoveY			+= Input.GetAxis("Mouse Y") * m_Move.m_Speed;
			m_MoveX			+= Input.GetAxis("Mouse X") * m_Move.m_Speed;

			m_MoveX			= Mathf.Clamp(m_MoveX, m_Move.m_MoveX.Min, m_Move.m_MoveX.Max);
			m_MoveY			= Mathf.Clamp(m_MoveY, m_Move.m_MoveY.Min, m_Move.m_MoveY.Max);

			// TransformDirection turns the offset into camera-relative axes, so dragging follows
			// the screen whatever way the camera faces.
			m_Target.position = m_OriginMov+ m_Camera.transform.TransformDirection(m_MoveX, m_MoveY, 0.0f);
			}

		if (m_bRightMouseClick && m_Target != null)
			{
			m_RotY			+= Input.GetAxis("Mouse Y") * m_Rotation.m_Speed;
			m_RotX			+= Input.GetAxis("Mouse X") * m_Rotation.m_Speed;

			m_RotX			= Mathf.Clamp(m_RotX, m_Rotation.m_AngleX.Min, m_Rotation.m_AngleX.Max);
			m_RotY			= Mathf.Clamp(m_RotY, m_Rotation.m_AngleY.Min, m_Rotation.m_AngleY.Max);

			// Vertical drag tilts around X and horizontal drag turns around Z. The Y angle is set
			// to 0, not taken from the captured rotation.
			m_Target.localRotation	= Quaternion.Euler(m_OriginRot.x + m_RotY, 0.0f, m_OriginRot.z - m_RotX);
			}
		}

	public Vector3 ScreenTo3D(Camera camera, float x, float y, float z)
		{
		return camera.ScreenToWorldPoint(new Vector3(x, y, z));
		}
		
	public void Reset()
		{
		// The captured origin is left as it is; it is replaced only by the next SetTarget.
		m_MoveY			= 0;
		m_MoveX			= 0;
		m_RotX			= 0;
		m_RotY			= 0;

		m_Target = null;
		}


	} // end of class NMouseJessture

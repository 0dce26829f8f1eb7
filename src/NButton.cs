using UnityEngine;

// 버튼 컴포넌트 처리 클래스
// Button component procssing class

[ExecuteInEditMode] 
public class NButton : NComponent
{
	public GUIStyle m_Style = new GUIStyle();	// 버튼 GUI 스타일(백그라운드 텍스쳐 유무)
	public NEvent m_Notify = new NEvent();		// 버튼 클릭시 연결되어 클릭 이벤트를 실행시키는 함수 연결
	
	// NEvent에 선택된 버튼 오브젝트(CbObj)를 전달
	private void Awake()
	{
		// The button's own object is handed to the event before any listener is set.
		m_Notify.Initialize(gameObject);
	}
	
	// 클릭시 연결된 메소드(sFuncName)와 버튼 오브젝트(CbObj)를 NEvent.OnNotify에 전달되도록 함
	public void SetNotify(GameObject CbObj, string sFuncName)
	{
		m_Notify.SetNotify(CbObj,sFuncName);
	}

	// 버튼 탭시 Draw
	void OnGUI()
	{
		// Only a root button draws itself; parented buttons are drawn by their parent.
		if(transform.parent == null){
    		base.OnDrawGUI ();
		}
	}	
	
	// 버튼을 클릭했을때 버튼의 Active와 Show가 체크되어 있을 경우 NEvent.OnNotify로 연결된 처리를 수행 
	public override void OnDraw ()
	{
		EventType EventType =  Event.current.type;
		if(show == true)
		{	
			Color oldColor=GUI.color;
			GUI.color = m_Color;
			
			FitBackgroundImage(m_Style.normal.background);
			Rect tRect = Resize();
			// GUI.Button runs before the enable check, so a disabled button still draws and takes
			// the click but notifies no one.
			if(GUI.Button(tRect,m_Property.m_Text,m_Style) && enable == true){
				m_Notify.OnNotify();
			}
			
			GUI.color = oldColor;
			// The saved event type is written back after drawing, for the base OnDraw and later
			// controls.
			Event.current.type = EventType;
			
			base.OnDraw ();
		}
	}
	
	// 버튼 백그라운드 텍스쳐 Getter
	public Texture2D normalBackground
	{
		get{return m_Style.normal.background;}
		set{m_Style.normal.background = value;}
	}
	
	// 버튼 활성 텍스쳐 백그라운드 Getter (버튼 누른 모양)
	public Texture2D activeBackground
	{
		get{return m_Style.active.background;}
		set{m_Style.active.background = value;}
	}	
}

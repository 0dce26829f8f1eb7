using UnityEngine;

// 위치 이동 애니메이팅에 사용되는 클래스
// Class used for moving * animating

// << Method 종류 정의 (Moving처리 방식) >> 
// {Once:한번재생, Loop:무한재생, Pingpong:핑퐁}
/// Method definition
/// (Moving process type)
/// {Once(Play once), Loop(Play loop), Pingpong}
public enum eAnimationMethod
{
    Once,
    Loop,
    PingPong
}

// newGUI animating position 
public class NAnimatePosition : NAnimation
{
	// 초기화시 Moving processing 하려는 지 체크
	public bool m_AwakePlay = false;  // Whether to try moving processing on start
	
	
	public Vector2 m_From = Vector2.zero; 		// 시작 위치
	public Vector2 m_To = Vector2.zero;			// 종료 위치
	public eAnimationMethod m_Method;			// Moving Process Method
	public NEvent m_Notify = new NEvent();	// 이동 완료후 실행될 이벤트
	
	
	private Vector2 m_Evaluate = Vector2.zero;	
	private NBaseGUI m_Self;					// 이동처리될 UI 
	private bool m_Reverse = false;				// 이동처리 방향 체크
	
	// m_AwakePlay가 체크된 경우 처리 시작
	private void Start()
	{
		// The first NBaseGUI found on this object or its children is moved; with none found,
		// Update does nothing.
		m_Self = gameObject.GetComponentInChildren(typeof(NBaseGUI)) as NBaseGUI;
		if(m_AwakePlay) Play();
	}			

	
	private void Update()
	{
		// KeframeUpdate may call OnAnimateEnd, which already wrote the end position; the evaluated
		// point is written afterwards.
		if(m_Self != null && State() == eAnimationState.Update){
			KeframeUpdate();
	        Rect posit = m_Self.position;
	        posit.x = m_Evaluate.x;
	        posit.y = m_Evaluate.y;
	        m_Self.position = posit;
		}
	}	
	
	// 처리 방향 반대로 Play()
	public void PlayReverse()
	{
		m_Reverse = true;
		Play();
	}	


	// 처리 후속 이벤트 설정
	public void SetNotify(GameObject CbObj, string sFuncName){
		m_Notify.SetNotify(CbObj,sFuncName);
	}

	// 이벤트에서 이동처리중 Ratio값에 따라 처리를 새로 그리는 함수 Override
	/// <summary>
  	/// Event handler
  	/// Position redraw according to Ratio value while moving process
  	/// </summary>
	/// <param name='fPosRate'> Curve evaluation position. 0~1 </param>

	public override void OnAnimateUpdate (float fPosRate)
	{
		// Reverse runs from m_To back to m_From over the same curve rate.
		if( m_Reverse == false ){
			m_Evaluate.x = (m_To.x - m_From.x)*fPosRate + m_From.x;
			m_Evaluate.y = (m_To.y - m_From.y)*fPosRate + m_From.y;
		}else{
			m_Evaluate.x = (m_From.x - m_To.x)*fPosRate + m_To.x;
			m_Evaluate.y = (m_From.y - m_To.y)*fPosRate + m_To.y;
		}
	}
	
	// 이벤트에서 처리 종료시 위치를 처리 방향과 Method에 따라  설정하는 함수 Override
	public override void OnAnimateEnd ()
	{
		Rect posit = m_Self.position;
		if(m_Reverse == false){
	        posit.x = m_To.x;
	        posit.y = m_To.y;
		}else{
	        posit.x = m_From.x;
	        posit.y = m_From.y;		
		}
        m_Self.position = posit;
        switch( m_Method)
        {
        	// Loop alternates forward and reverse legs and notifies only after a reverse leg; the
        	// delay applies only before the first forward leg.
        	case eAnimationMethod.Loop:
			// Moving process method - 처리방향에 따라 종료 메소드와 Event를 선정
				if( m_Reverse == false)
				{
					Play();		//< Play again
					m_RemainDelay = 0.0f;
				}else{
					m_Notify.OnNotify();
					Play();
				}
				m_Reverse = !m_Reverse;
        	break;

        	case eAnimationMethod.PingPong:
				// Moving process method - 처리방향에 따라 종료 메소드와 Event를 선정
				if( m_Reverse == false )
				{
					// PingPong plays forward, then one reverse leg, and stops with a notification
					// after the reverse.
					m_Reverse = !m_Reverse;
					Play();
					m_RemainDelay = 0.0f;
				}
				else{
					m_Notify.OnNotify();
					m_Reverse = false;
				}
        	break;
        	
        	// Once notifies and resets direction, so a PlayReverse affects just one run.
        	default:
				m_Notify.OnNotify();
				m_Reverse = false;
        	break;
        }
	}
}

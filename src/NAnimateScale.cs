using UnityEngine;

public class NAnimateScale : NAnimation
{
  // 초기화시 Moving processing 하려는 지 체크/
  // Whether to try moving processing on start
	public bool m_AwakePlay = false;  
  // Method definition (Moving process type) {Once(Play once), Loop(Play loop), Pingpong}
	public eAnimationMethod m_Method;	

	public float m_From = 0.0f;			// 시작 스케일
	public float m_To = 0.0f;			// 종료 스케일
  public NEvent m_Notify = new NEvent();	// Moving process의 Notify 효과 설정용 
	
	private NBaseGUI m_Self;	// 스케일 처리될 UI 인스턴스
	private bool m_Reverse = false; // 스케일 진행 방향
	private float m_Evaluate;   // Evaluated scale
	private bool m_isWnd = true;

	// 윈도우(NBaseGUI) or 컴포넌트(NComponent) 확인
	private void Start()
	{
		// A window is scaled through guiScale and any other component through scale, so the window
		// lookup goes first.
		m_Self = gameObject.GetComponentInChildren(typeof(NWindow)) as NBaseGUI;
		if(m_Self == null){
			m_Self = gameObject.GetComponentInChildren(typeof(NComponent)) as NBaseGUI;
			m_isWnd = false;
		}
		
		if(m_AwakePlay)
			Play();
	}
	
	// Update
	private void Update()
	{
		if(m_Self != null && State() == eAnimationState.Update){
			KeframeUpdate();
			if(m_isWnd == true){
				m_Self.guiScale = m_Evaluate;
			}else{
				m_Self.scale = m_Evaluate;
			}
		}
	}	
	
	
	public void ReversePlay()
	{
		m_Reverse = true;
    Play();
	}

  // Moving에 붙은 Notify 효과 설정 (NEvent에 CbObj(인스턴스)와 sFuncName(실행할 함수명) 전달)
	public void SetNotify(GameObject CbObj, string sFuncName){
		m_Notify.SetNotify(CbObj,sFuncName);
	}

  // Moving processing 중 Ratio계산으로 Moving 처리하는 함수 Override
  /// <summary>
  /// Event handler
  /// Scale the position according to Ratio value while moving process
  /// </summary>
	/// <param name='fScaleRate'> Curve evaluation position. 0~1 </param>
	public override void OnAnimateUpdate (float fScaleRate)
	{
		if( m_Reverse == false ){
			m_Evaluate = (m_To - m_From)*fScaleRate + m_From;
		}else{
			m_Evaluate = (m_From - m_To)*fScaleRate + m_To;
		}
	}
	
  // Moving 처리 완료 후 Method처리를 통한 확정 Scale처리와 Notify 실행
	public override void OnAnimateEnd ()
	{
		float fScale = m_To;
		if(m_Reverse == true){
			fScale = 	m_From;
		}
		
		if(m_isWnd == true){
			m_Self.guiScale = fScale;
		}else{
			m_Self.scale = fScale;
		}
		
		
        switch( m_Method)
        {
        	case eAnimationMethod.Loop:
				// Loop reverses after every leg and notifies once per full back-and-forth, with
				// the delay skipped on reverse legs.
				if( m_Reverse == false )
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
				// PingPong ends after the reverse leg, firing the notification and resetting
				// direction to forward.
				if( m_Reverse == true )
				{
          m_Notify.OnNotify();
          		m_Reverse = false;
				}
				else{
            		m_Reverse = !m_Reverse;
				Play();
				m_RemainDelay = 0.0f;
				}
        	break;
        	
        	// Once notifies and clears the reverse flag for the next Play.
        	default:
				m_Notify.OnNotify();
				m_Reverse = false;
        	break;
        }
	}
}

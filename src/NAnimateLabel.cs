using UnityEngine;

// 숫자의 변화에 애니캐이팅 효과를 주기위해 정의한 클래스
// Class defined to have an animating effect on change of number
[ExecuteInEditMode] public class NAnimateLabel : NLabel
{
	// 숫자변화 애니메이션 시작 유무
	// Whether a number change animation is started or not
	bool m_Start;

	// 애니메이션 동작중에 숫자변화를 대비해 타겟으로 하는 변화 수치
	// In case if the number change during an animation play, set this value as a target value
	int m_TargetValue;		

	// 이번 프레임 시작후 흘러간 시간
	// Elpased time after the beginning of the frame
	float m_LastTime;

	// 현재 표시중인 숫자값
	// Number value currently displayed
	int m_Value;

	// 애니메이션당 한번의 숫자변화 소요 시간
	// The time to change each number while animation playing
	public float m_Duration = 0.1f;
	
	// 각 프레임마다 변화할 숫자량 = (목갑컿-£컿ㅅâ)/m_AdjustFactor
	// A value of up and down in each frame, (Target number - m_Value) / m_AdjustFactor
	public int m_AdjustFactor = 5;

	// 애니메이션 증가량(감소량)
	// Value increment(decrement) value
	int m_Increment = 1;

	// 숫자변화 완료 이벤트
	// Event fired when the number change is complete
	public NEvent m_Notify = new NEvent();
	
	// 초기화
	// Initialization
    private void Awake( )
    {
    	m_Start = false;
    	m_LastTime = 0.0f;
    }
    
	// 처음 라벨에 표시할 숫자를 강제로 지정
	// Force setting a number to display initially on the label.
	// <param name='iValue'>숫자값, value to set</param>
	public void InitValue(int iValue)
	{
		m_TargetValue = iValue;
		SetValue(iValue);
	}
	
	// 애니매이팅을 위해 타겟으로 하는 목표 수치 연산 (각 프레임 AdjustFactor조정으로 레이블 값 증감후 이값에 도달하도록)
	// Calculate a target number for animation(Adjust each frame up and down to get to this value)	
	// <param name='iValue'>증가/감소할 수치값, The quantity to increase/decrease</param>
	public void AddValue(int iValue)
	{
		if(m_Start ==true){
			m_TargetValue +=iValue;
		}else{
			m_Start = true;
			m_TargetValue += iValue;
			// The step is computed only when an animation starts; adds made while one runs move
			// the target but keep this step size, turned toward the target on the next tick.
			m_Increment = m_TargetValue - GetValue();
			// Integer division truncates toward zero, e.g. target 1,000 from 0 with factor 5 gives
			// a step of 200, so five ticks.
			m_Increment/= m_AdjustFactor > 0 ? m_AdjustFactor : 1;
			// A gap smaller than the factor truncates to 0, so the step falls back to one unit in
			// the direction of the target.
			if(m_Increment ==0) m_Increment = (m_TargetValue >= GetValue()) ? 1 : -1;
		}
	}
	
	// 숫자값 Setter
	// Number value Setter
	// <param name='iValue'>m_Value = iValue. 숫자값 value to set</param>
	void SetValue(int iValue)
	{
		m_Value = iValue;
		// The "#,###" pattern renders zero as an empty string, so zero is written out explicitly.
		if( iValue == 0 ) {
            text = "0";
        } else {
		    // Group separators follow the current culture, e.g. 12345 shows as "12,345" with
		    // English settings.
		    text = string.Format("{0:#,###}", iValue);
		}
	}
	
	// 숫자값 Getter
	// Number value Getter
	// < return > m_Value : 숫자값, number value
	public int GetValue()
	{
		return m_Value;
	}
	
	// NEvent 클래스에 변화완료 이벤트를 전달하기 위해 발동시킬 Callback 함수 페어 가져오기
	// Get the Callback function to trigger, to pass change completion event to NEvent class.
	// <param name ='CbObj'>CbObj 오브젝트, The object, CbObj</param>
	// <param name ='sFuncName'>CbObj의 콜백함수, The callback function of the object, CbObj</param>
	public void SetNotify(GameObject CbObj, string sFuncName)
	{
		m_Notify.SetNotify(CbObj,sFuncName);
	}
	
	// 최상위 라벨 오브젝트에서 GUI 그리기
	// Draw a GUI on the top-level label object
    private void OnGUI( )
    {
		// Only a root label draws itself here; a parented label is expected to be drawn through
		// its parent's OnDraw.
		if(transform.parent == null){
    		base.OnDrawGUI ();
		}
    }

	// 매 프레임마다 시작한후 프레임마다 경과한 엩탘 측정후 (기준값에 의해) 숫자와 라벨 레이아웃 변화 처리
	// Measure elapsed time of each frame after beginning of the start
	// Display number change and label alignment process by which jounced above
	public override void OnDraw ()
	{
		if(m_Start == true){
			m_LastTime += Time.deltaTime;		//< 흐른시간, elapsed time	
			// The value advances once per m_Duration, not once per frame, so the display speed
			// does not depend on frame rate.
			if(m_LastTime >= m_Duration){
				int iValue = GetValue();
				int iCalc = m_TargetValue - iValue;
				if(iCalc != 0 ){
					if((iCalc > 0) != (m_Increment > 0)) m_Increment = -m_Increment;
					// 현재 값과 타겟값의 차이가 증/감량보다 작으면 연산 종료, 처리후 이벤트 발생
					// Close calculation, after process event occurs
					// if difference between the current value and the target value is lower than increment/decrement
					// When the value of the calculation determines the terminate :: m_Start = false
					if(Mathf.Abs(m_Increment) > Mathf.Abs(iCalc)){
						SetValue(m_TargetValue);
						m_Start = false;
						m_Notify.OnNotify();
					}else{
						SetValue(iValue+m_Increment);	
					}
				}
				else
				{
					// 현재 값과 타겟값이 같아지면, 처리등 종료
					// Finish the process when current value is the same to the target value
					SetValue(m_TargetValue);
					m_Notify.OnNotify();
					m_Start = false;
				}
				// 프레임 종료
				// End of frame
				m_LastTime = 0.0f;		
			}
		}
		base.OnDraw ();
	}
}

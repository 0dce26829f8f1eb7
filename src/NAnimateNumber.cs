using UnityEngine;

// 숫자의 변화에 애니캐이팅 효과를 주기위해 정의한 클래스
// Class defined to have an animating effect on change of number, 
[ExecuteInEditMode] public class NAnimateNumber : Number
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
	
  //////////////////////////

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
	
	// 변화완료 이벤트의 Callback 함수 설정
	// Set the callback function for the change completion event
	public void SetNotify(GameObject CbObj, string sFuncName)
	{
		m_Notify.SetNotify(CbObj,sFuncName);
	}
	
	// 애니매이팅을 위해 타겟으로 하는 목표 수치 연산 (각 프레임 AdjustFactor조정으로 레이블 값 증감후 이값에 도달하도록) 
	// Calculate a target number for animation(Adjust each frame up and down to get to this value)
	public void AddValue(int iValue)
	{
		if(m_Start ==true){
			m_TargetValue +=iValue;
		}else{
			m_Start = true;
			m_TargetValue += iValue;
			// The step is fixed when an animation starts; AddValue calls during it only move the
			// target, and the step turns toward it on the next tick.
			m_Increment = m_TargetValue - GetValue();
			// Truncating division, e.g. a gap of 23 with factor 5 gives a step of 4; a factor of
			// zero or below counts as 1.
			m_Increment/= m_AdjustFactor > 0 ? m_AdjustFactor : 1;
			// A gap below the factor truncates to 0, so the step becomes plus or minus one toward
			// the target.
			if(m_Increment ==0) m_Increment = (m_TargetValue >= GetValue()) ? 1 : -1;
		}
	}
	
  ///////////////////////////////////////

	// 매 프레임마다 시작한후 프레임마다 경과한 엩탘 측정후 (기준값에 의해) 숫자와 라벨 레이아웃 변화 처리
	// Measure elapsed time of each frame after beginning of the start, and change number and label alignment by jounced above
	public  override void OnDraw ()
	{
		if(m_Start == true){
			m_LastTime += Time.deltaTime;		//< 흐른시간, elapsed time	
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
						m_Notify.OnNotify();
						m_Start = false;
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

using UnityEngine;

/// <summary>
/// Countdown label shown as mm:ss. Each draw subtracts the time elapsed since the previous draw
/// from m_MaxTime. The callback fires once, when the remaining time has reached 0.
/// </summary>
[ExecuteInEditMode]
public class NTimer : NLabel
{
	public float m_MaxTime;
	public bool m_Start;
	
	private float m_LastTime;
	private int m_Value;
	
	[HideInInspector]
	public delegate void TimerCallback();
	
	[HideInInspector]
	public TimerCallback m_TimerCallback; 
	
	public void SetValue(int iSec)
	{
		m_Value = iSec;
		// Example: 125 seconds shows as 02:05; 3600 shows as 60:00.
		int min = iSec/60;
		int sec = iSec%60;
		m_Property.m_Text = string.Format("{0:D2}:{1:D2}", min, sec);	
		
	}
	
	public int GetValue()
	{
		return m_Value;
	}
	
	public float GetValueFloat()
	{
		return m_MaxTime;
	}
	
	public void StartTimer( int iSec, TimerCallback callback)
	{
		m_Start = true;
		m_TimerCallback = callback;
		m_LastTime = Time.time;
		m_MaxTime = iSec;
		SetValue (iSec);	
	}
	
	public void Restart(int iSec)
	{
		m_Start = true;
		m_LastTime = Time.time;
		m_MaxTime = iSec;
		SetValue (iSec);	
	}
	
	public void AddTime(float iSec)
	{
		m_MaxTime+=iSec;
	}
	
	public void ResetTime(float iSec)
	{
		m_LastTime = Time.time;
		m_MaxTime = iSec;
		SetValue((int)iSec);
	}
	
	public void PauseTimer()
	{
		m_Start = false;
	}
	
	/// <summary>
	/// Resets the reference time so the paused interval is not subtracted.
	/// </summary>
	public void ResumeTimer()
	{
		m_Start = true;
		m_LastTime = Time.time;		
	}
	
	public override void OnDraw()
	{	
		if(m_Start)
		{
			float spanTime = Time.time-m_LastTime;
			m_MaxTime-=spanTime;
			// Compares the rounded value to the shown one so the label text is rebuilt only when
			// the displayed second changes, or when the time has run out.
			if( (int)(m_MaxTime+0.5f) != GetValue() || m_MaxTime<=0 )
			{
				if(m_MaxTime<=0)
				{
					m_MaxTime=0;
					m_Start = false;				
					if(m_TimerCallback!=null)
					{
						m_TimerCallback();
					}
				}
				SetValue((int)m_MaxTime);		
				
			}
			// Taking the new reference time after the subtraction keeps each interval from being
			// counted twice.
			m_LastTime = Time.time;
		}
		
		base.OnDraw();
	}
}

using System;
using UnityEngine;

[System.Serializable]
public class NAnimation : MonoBehaviour
{
    public float m_Delay;
    public float m_Duration;

    public AnimationCurve m_Curve = new AnimationCurve();

    protected eAnimationState m_State = eAnimationState.Init;

    protected float m_UnitDelta = 0.0f;

    protected float m_DeltaTime = 0.0f;

    protected float m_RemainDelay = 0.0f;
    protected Keyframe[] m_Keys = null;

    public NAnimation()
    {
    }


	/// <summary>
	/// Recalculate Curve by Delta Time
	/// </summary>
	public void KeframeUpdate()
	{
		if(null == m_Keys)
			return;

		if(m_Keys.Length <= 0)
			return;

		if(m_State == eAnimationState.Update)
		{
			// During the delay the curve is evaluated at rate 0, holding the start position.
			if(m_RemainDelay > 0.0f)
			{
				m_RemainDelay -= Time.deltaTime;
				if(m_RemainDelay < 0.0f)
					m_RemainDelay = 0.0f;

				OnAnimateUpdate(0.0f);
				return;
			}
			// Time is normalised by 1/m_Duration, so curve time runs 0 to 1 over m_Duration
			// seconds, e.g. 0.5 s gives 2 units per second.
			m_DeltaTime += Time.deltaTime*m_UnitDelta;
			float fRate = m_Curve.Evaluate(m_DeltaTime);

			OnAnimateUpdate(fRate);

			// Completion needs an exact float match with the last key's value, so the curve's
			// final value must be reachable by Evaluate.
			if(m_Keys[m_Keys.Length-1].value == fRate )
			{
				m_State = eAnimationState.Init;	//< 키프레임 종료후
				OnAnimateEnd();
			}
		}
		else if(m_State == eAnimationState.Stop)
		{
			// The Stop state ends the animation and runs the end handler once on the next update.
			m_State = eAnimationState.Init;	//< 키프레임 찌꺼기
			OnAnimateEnd();
		}
	}

		/////////////////
	
	/// <summary>
	/// Event handler
	/// </summary>
   /// <param name='fRate'> Curve evaluation position. 0~1 </param>
	public virtual void OnAnimateUpdate(float fRate)
	{
		
	}
	
	/// <summary>
	/// Event handler
	/// </summary>
	public virtual void OnAnimateEnd()
	{
	}


	/// <summary>
	/// Play animation
	/// </summary>
	public void Play()
	{
		m_Keys = m_Curve.keys;
		if(m_Duration <= 0)
		{
			// A non-positive duration is treated as one second of curve time, avoiding division by
			// zero.
			m_UnitDelta = 1.0f;
		}
		else
		{
			m_UnitDelta = 1.0f/m_Duration;
		}
		m_State = eAnimationState.Update;
		m_DeltaTime = 0.0f;
		m_RemainDelay = m_Delay;
	}
	/// <summary>
	/// Stop animation
	/// </summary>
	public void Stop()
	{
		m_State = eAnimationState.End;
	}

	/// <summary>
	/// Whether an animation is playing or not
	/// </summary>
	public bool isPlaying()
	{
		return m_State == eAnimationState.Update;
	}

	/// <summary>
	/// State of animation
	/// eAnimationState{Init,Update,Stop,End}
	/// </summary>
	public eAnimationState State()
	{
		return m_State;
	}
}

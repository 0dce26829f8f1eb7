/*
 * A serializable notification that, when fired, calls a named method on a target GameObject and
 * passes the source object. The target can be assigned directly or found by name, either at
 * Initialize or on first notify.
 */
using System;
using UnityEngine;

[Serializable]
public class NEvent
	{
	public GameObject				m_Target;
	
	// 대상 오브젝트의 메소드 이름
	public string					m_FunctionName		= "OnClick";
		
	private GameObject				m_SourceObject;
	[HideInInspector]
	public string					m_TargetName		= "None";

	public void Initialize(GameObject SourceObj)
		{
		m_SourceObject = SourceObj;
		if (string.IsNullOrEmpty(m_TargetName) == false)
			{
			GameObject go = GameObject.Find(m_TargetName);
			if (go != null)
				m_Target = go;
			}
		}

	public virtual void OnNotify()
		{
		// 타겟이름으로 타겟을 찾아서 내용이 할당되지 않은 경우.
		if (m_Target == null && string.IsNullOrEmpty(m_TargetName) == false)
			m_Target = GameObject.Find(m_TargetName);

		if (m_Target != null)
			m_Target.SendMessage(m_FunctionName, m_SourceObject, SendMessageOptions.DontRequireReceiver);
		}

	public void SetNotify(GameObject objNotify, string sFuncName)
		{
		m_Target = objNotify;
		m_FunctionName = sFuncName;
		}
	}

/*
 * Tracks one active modal window ID (-1 for none) plus a first-in, first-out queue of waiting
 * modal windows. It shows or removes a shared translucent backdrop according to the active entry's
 * shadow flag. NWindow registers and unregisters through it and calls isPopupPossible before
 * drawing. When the active window goes away, OnGUI promotes the next queued entry.
 */
using UnityEngine;
using System.Collections;

//-------------------------------------------------------------------------------------------
public class ModalProp
{
	public int m_WndID;
	public bool m_Shadow;
}
//-------------------------------------------------------------------------------------------
[ExecuteInEditMode]
public class NWindowMgr : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	public bool m_Shadow = false;
	public int m_ModalWindowID = -1;
	public ArrayList m_ArrayModal = new ArrayList();
	private float m_Delay = 0f;
	private GameObject m_ModalEffect = null;
	
	//-------------------------------------------------------------------------------------------
	void Start()
	{
		m_ModalWindowID = -1;
	}
	void OnGUI()
	{
		// Promotion is checked only after 0.5 s of accumulated deltaTime. OnGUI can run several
		// times a frame, and each call adds to the total.
		m_Delay += Time.deltaTime;
		if(m_Delay < 0.5f)
			return;
		m_Delay = 0f;
		
		//-------------------------------------------------------------------------
		if(m_ModalWindowID == -1 && !GUIUtility.hasModalWindow && m_ArrayModal.Count > 0)
		{
			ModalProp modalprop = (ModalProp)m_ArrayModal[0];
			m_ModalWindowID = modalprop.m_WndID;
			m_Shadow = modalprop.m_Shadow;
			m_ArrayModal.RemoveAt(0);
			
			// The backdrop is created or destroyed only in play mode, not when this runs in the
			// editor.
			if(Application.isPlaying)
			{
				if(m_Shadow)
				{
					if(m_ModalEffect == null)
						m_ModalEffect = NTool.CreateModalWindowEffect();		
				}
				else
				{
					if(m_ModalEffect != null)
						GameObject.DestroyImmediate(m_ModalEffect);
					
					m_ModalEffect = null;
				}
			}
		}
	}
	public bool hasModalWindow()
	{
		return m_ArrayModal.Count > 0 || m_ModalWindowID != -1;
	}
	public void RegistModalWindow(int WndID, bool bShadow)
	{
		// A window becomes active at once only when nothing is active or queued. Otherwise it
		// waits at the end of the queue.
		if(m_ModalWindowID == -1 && m_ArrayModal.Count == 0)
		{
			m_ModalWindowID = WndID;
			m_Shadow = bShadow;
			
			if(Application.isPlaying)
			{
				if(m_Shadow)
				{
					if(m_ModalEffect == null)
						m_ModalEffect = NTool.CreateModalWindowEffect();		
				}
				else
				{
					if(m_ModalEffect != null)
						GameObject.DestroyImmediate(m_ModalEffect);
					
					m_ModalEffect = null;
				}
			}
		}
		else
		{
			ModalProp modalprop = new ModalProp();
			modalprop.m_WndID = WndID;
			modalprop.m_Shadow = bShadow;
			m_ArrayModal.Add(modalprop);
		}
	}
	public void UnregistModalWindow(int WndID)
	{
		if(m_ModalWindowID == WndID)
		{
			m_ModalWindowID = -1;
			m_Shadow = true;
			
			// The backdrop stays while other windows are queued, so it remains visible across the
			// handoff in OnGUI.
			if(m_ModalEffect != null && m_ArrayModal.Count == 0)
			{
				GameObject.DestroyImmediate(m_ModalEffect);
				m_ModalEffect = null;
			}
		}
		else
		{
			// Only the first queued entry with this ID is removed.
			for(int i = 0; i < m_ArrayModal.Count; ++ i)
			{
				ModalProp modalProp = (ModalProp)m_ArrayModal[i];
				if(WndID == modalProp.m_WndID)
				{
					m_ArrayModal.RemoveAt(i);
					break;
				}
			}
		}
	}
	public bool isPopupPossible(int WndID)
	{
		return m_ModalWindowID == WndID;
	}
}

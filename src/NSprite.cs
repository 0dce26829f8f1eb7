/*
 * Frame animation components drawn through the NComponent draw path. NSprite plays one texture
 * array; NSpriteAnimator keeps several NGroupSprite clips and plays the one m_AnimIndex selects.
 * On each draw while started, a countdown drops by Time.deltaTime and the frame steps when it runs
 * out. A non-looping clip stops on its last frame and fires m_Notify once. When not started, the
 * current frame is drawn without advancing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NSprite : NComponent
{
	public bool m_Start = false;
	/// <summary>
	/// Must stay within 0 to m_Sprites.Length - 1, since OnDraw indexes the array with it and the
	/// setter does not check.
	/// </summary>
	public int m_DrawIndex = 0;
	[SerializeField] public Texture2D[] m_Sprites         = new Texture2D[10];  
	public float m_AnimationTime                          = 0.5f;	// second
	public bool m_Loop                                    = true;
	public NEvent m_Notify                                = new NEvent();

	/// <summary>
	/// Seconds until the next frame; each step reloads m_AnimationTime, so 0.5 shows each sprite
	/// for half a second.
	/// </summary>
	private float m_Tick=0.5f;

	
	public int drawIndex
	{
		get{return m_DrawIndex;}
		set
		{
			m_DrawIndex=value;
		}
	}
	
	public float animationTime
	{
	    get{return m_AnimationTime;}
		set{m_AnimationTime = value;}
	}
	
	
	void Start()
	{
		m_Tick = m_AnimationTime;
	}
	
	public void Play()
	{
		m_Start = true;
		// Restarts the countdown but keeps the current frame; NSpriteAnimator.Play rewinds to 0.
		m_Tick = m_AnimationTime;
	}
	
	public void Stop()
	{
		m_Start = false;
	}
	
	public void SetNotify(GameObject CbObj, string sFuncName)
	{
		m_Notify.SetNotify(CbObj, sFuncName);
	}
	
	//----only root component need implement OnGUI-----
	void OnGUI()
	{
		//only root component need call OnDrawGUI
		if(transform.parent == null)
			OnDrawGUI();
	}
	
	public override void OnDraw()
	{		
		if(m_Property.m_Show) 
		{	
			Color cur = GUI.color;
			GUI.color = m_Color;
			
			if(m_Start)
			{
				//animation 
				if(m_Sprites.Length > 0)
				{
					m_Tick-=Time.deltaTime;			
					// One frame per draw at most, however far the tick fell below 0. Without
					// looping, 4 sprites reach index 3 and show it for one more full interval. The
					// sprite then notifies, stops and stays on 3.
					if(m_Tick<=0.0f)
					{						
						if(m_DrawIndex+1>= m_Sprites.Length && m_Loop==false)
						{
							m_Notify.OnNotify();
							m_Start = false;	
							m_DrawIndex = m_Sprites.Length-1;
						}
						else
						{
							m_DrawIndex = (m_DrawIndex+1)%m_Sprites.Length;	
							m_Tick=m_AnimationTime;
						}
					}
														
					Texture2D draw_image = m_Sprites[m_DrawIndex];	
					FitBackgroundImage(draw_image);				
					Rect drawRect = Resize();	
					DrawTexture(drawRect, draw_image);
				}				
			}
			else
			{
				if(m_Sprites.Length > 0)
				{				
				    Texture2D draw_image = m_Sprites[m_DrawIndex];	
					FitBackgroundImage(draw_image);
					Rect drawRect = Resize();
					DrawTexture(drawRect, draw_image);
				}				
			}
			
			GUI.color = cur;
						
			//draw child
			base.OnDraw();
		}
	}
}



/// <summary>
/// Per-clip settings for NSpriteAnimator.
/// </summary>
[System.Serializable]
public class NGroupSprite
{
	public bool m_Loop                            = true;	// 是否loop撥放
	public float m_AnimationTime                  = 0.5f;	// 撥放速度
	public Texture2D[] m_Sprites                  = new Texture2D[10];  
}


[ExecuteInEditMode]
public class NSpriteAnimator : NComponent
{
	/// <summary>
	/// Every member reads m_Anim through this, so it must index an existing clip.
	/// </summary>
	public int m_AnimIndex=0;
	public bool m_Start = false;
	public int m_DrawIndex = 0;
	
	[SerializeField] public NGroupSprite[] m_Anim         = new NGroupSprite[10];
	public NEvent m_Notify                                = new NEvent();

	
	private float m_Tick=0.5f;
	
	public int animIndex
	{
		get{return m_AnimIndex;}
		
		set{
			// Rewinds to frame 0 but leaves m_Start and the countdown as they were.
			m_AnimIndex=value;
			m_DrawIndex = 0;
		}
	}

	public int drawIndex
	{
		get{return m_DrawIndex;}
		set
		{
			m_DrawIndex=value;
		}
	}
	
	public float animationTime
	{
	    get{return m_Anim[m_AnimIndex].m_AnimationTime;}
		set{m_Anim[m_AnimIndex].m_AnimationTime = value;}
	}
	
	
	public void Play()
	{
		m_Start = true;
		m_Tick = m_Anim[m_AnimIndex].m_AnimationTime;
		m_DrawIndex = 0;
	}
	
	public void Stop()
	{
		m_Start = false;
	}
	
	public void SetNotify(GameObject CbObj, string sFuncName)
	{
		m_Notify.SetNotify(CbObj, sFuncName);
	}
	
	//----only root component need implement OnGUI-----
	void OnGUI()
	{
		//only root component need call OnDrawGUI
		if(transform.parent == null)
			OnDrawGUI();
	}
	
	public override void OnDraw()
	{		
		if(m_Property.m_Show) 
		{	
			Color cur = GUI.color;
			GUI.color = m_Color;
			if(m_Start)
			{	
				//animation 
				if(m_Anim[m_AnimIndex].m_Sprites.Length > 0)
				{		
					m_Tick-=Time.deltaTime;			
					if(m_Tick<=0.0f)
					{				
						// The frame time is reread from the clip on each step, so a new
						// animationTime applies from the next step.
						if(m_DrawIndex+1>= m_Anim[m_AnimIndex].m_Sprites.Length && m_Anim[m_AnimIndex].m_Loop==false)
						{
							m_Notify.OnNotify();
							m_Start = false;
							
							m_DrawIndex = m_Anim[m_AnimIndex].m_Sprites.Length-1;
						}
						else
						{
							m_DrawIndex = (m_DrawIndex+1)%m_Anim[m_AnimIndex].m_Sprites.Length;	
							m_Tick=m_Anim[m_AnimIndex].m_AnimationTime;
						}
					}
														
					Texture2D draw_image = m_Anim[m_AnimIndex].m_Sprites[m_DrawIndex];	
					FitBackgroundImage(draw_image);
					Rect drawRect = Resize();	
					DrawTexture(drawRect, draw_image);
				}				
			}
			else
			{
				if(m_Anim[m_AnimIndex].m_Sprites.Length > 0)
				{	
				    Texture2D draw_image = m_Anim[m_AnimIndex].m_Sprites[m_DrawIndex];			
					FitBackgroundImage(draw_image);
				    Rect drawRect = Resize();
					DrawTexture(drawRect, draw_image);
				}
			}
			
			GUI.color =cur;
			//draw child
			base.OnDraw();
		}
	}

}

/*
 * Shared base for the GUI elements: NBaseGUI exposes its NProperties and NResolution data through
 * properties, offers draw helpers that act only on Repaint events, and computes child positions
 * inside its clip view. Ratio getters use the parent's resolution whenever m_guiParent is set, so
 * children follow their parent's screen scaling. The clip-view helpers treat m_ClipView's width
 * and height as right and bottom edges rather than sizes. TextStyle is a separate plain holder of
 * text formatting values.
 */
using System;
using UnityEngine;

public class TextStyle
{
    public int      m_FontSize;
    public TextAnchor   m_Align;
    public FontStyle    m_FontStyle;
    public Color    m_Color;
    public string   m_Text;
}

public class NBaseGUI : MonoBehaviour
{
	/// <summary>
	/// When set, the ratioX/ratioY/ratioZ getters read this parent's resolution instead of this
	/// element's own.
	/// </summary>
	[HideInInspector]
    public NBaseGUI m_guiParent = null;

    [SerializeField]
    public NProperties m_Property    = new NProperties();

    [SerializeField]
    public NResolution m_Resolution  = new NResolution();

    [SerializeField]
    public NLayout  m_Alignment  = new NLayout();

    [SerializeField]
    public Color    m_Color     = Color.white;

    [HideInInspector]
    public Rect     m_GUIRect   = new Rect();

    //===========================================================
    //  GUI variable
    //===========================================================

	public bool show
    {
        set{m_Property.m_Show = value;}
        get{return m_Property.m_Show;}
    }

    public bool enable
    {
        set{m_Property.m_Enable = value;}
        get{return m_Property.m_Enable;}
    }

    public float scale
    {
        set{m_Property.m_Scale = value;}
        get{return m_Property.m_Scale;}
    }

    /// <summary>
    /// Kept in NResolution rather than NProperties; NAnimateScale writes this for NWindow targets
    /// and scale for NComponent targets.
    /// </summary>
    public float guiScale
    {
        set{m_Resolution.guiScale = value;}
        get{return m_Resolution.guiScale;}
    }

    public int id
    {
        set{m_Property.m_ID = value;}
        get{return m_Property.m_ID;}
    }

    public string text
    {
        set{m_Property.m_Text = value;}
        get{return m_Property.m_Text;}
    }

    public bool fitImage
    {
        set{m_Property.m_FitImage = value;}
        get{return m_Property.m_FitImage;}
    }

    /// <summary>
    /// Rect is a struct, so the getter hands back a copy: change x or y on a local copy and assign
    /// it back, as NAnimatePosition does, or the change is lost.
    /// </summary>
    public Rect position
    {
        set{ m_Property.m_Position = value;}
        get{return m_Property.m_Position;}
    }

    public NBaseGUI guiParent
    {
        set{ m_guiParent = value;}
        get{return m_guiParent;}
    }

    public NResolution resolution
    {
        set{m_Resolution = value;}
        get{return m_Resolution;}
    }

    //===========================================================

    public float ratioX
    {
        // Only one level up: it reads the parent's m_Resolution field directly, not the parent's
        // ratioX, so a grandparent's resolution is never consulted.
        get
        {
            if(m_guiParent != null) 
                return m_guiParent.m_Resolution.m_ScreenRatio.x;
            return m_Resolution.m_ScreenRatio.x;
        }
    }

    public float ratioY
    {
        get
        {
            if(m_guiParent != null)
                return m_guiParent.m_Resolution.m_ScreenRatio.y;
            return m_Resolution.m_ScreenRatio.y;
        }
    }   

    public float ratioZ
    {
        get
        {
            if(m_guiParent != null)
                return m_guiParent.m_Resolution.m_ScreenRatio.z;
            return m_Resolution.m_ScreenRatio.z;
        }
    }   

    public bool drawBoundbox
    {
        get{return m_Property.m_DrawBoundBox;}
        set{m_Property.m_DrawBoundBox = value;}
    } 

    public Rect clipView
    {
        get{return m_Property.m_ClipView;}
        set{m_Property.m_ClipView = value;} 
    }

    public bool drawAnchor
    {
        get{return m_Property.m_DrawAnchor;}
        set{m_Property.m_DrawAnchor= value;}
    } 
    

    // component objects    
    public virtual void SetVisableRecursively(bool isShow)
    {
        // foreach over a Transform visits only direct children, and only those with an NComponent
        // are changed; their own overrides are not called.
        show = isShow;
        foreach (Transform child in transform)
        {
            NComponent n = child.GetComponent(typeof(NComponent)) as NComponent;
            if(n != null)
                n.show = isShow;
        }
    }

    public virtual void SetActiveRecursively(bool isEnable)
    {
        // Unlike SetVisableRecursively, this matches any NBaseGUI child, not just NComponent.
        enable = isEnable;
        foreach (Transform child in transform)
        {
            NBaseGUI n = child.GetComponent(typeof(NBaseGUI)) as NBaseGUI;
            if(n != null)
                n.enable = isEnable;
        }
    }

    //===========================================================
    //  for GUI function
    //===========================================================
    public void DrawBoundBox(Rect tRect)
    {
        // The red texture is built once and kept in a static NTool field, so every element shares
        // it.
        if(Event.current.type.Equals(EventType.Repaint) && drawBoundbox == true)
        {
            if(NTool.m_BoundBox == null)
                NTool.m_BoundBox = NTool.CreateTextureBox(new Rect(0,0,32,32), Color.red);
                
            Graphics.DrawTexture(tRect, NTool.m_BoundBox, 5, 5, 5, 6);
        }
        return;
    }

    public void FitBackgroundImage(Texture2D texture)
    {
        // Resizes position to the texture's pixel size only during Repaint; NButton calls this
        // right before Resize, so that same pass uses the new size.
        if(Event.current.type.Equals(EventType.Repaint) && fitImage == true && texture != null)
        {
            m_Property.m_Position.width = texture.width;
            m_Property.m_Position.height = texture.height;
        }
    }
    
    public void DrawTexture(Rect tRect, Texture2D texture)
    {
        if(Event.current.type.Equals(EventType.Repaint))
        {
            if(texture != null)
                GUI.DrawTexture(tRect, texture);
        } 

        return;
    }

    public void DrawAnchor(Rect tRect, int size, bool clipview)
    {
        // Draws four size-by-size squares at the corners; the blue fill texture is created once
        // and shared like the bound box texture.
        if(Event.current.type.Equals(EventType.Repaint) && m_Property.m_DrawAnchor == true)
        {
            if(NTool.m_BoundFill == null)
                NTool.m_BoundFill = NTool.CreateTextureBox(new Rect(0,0,32,32), Color.blue);

            // Here tRect's width and height act as right and bottom edges: a clip view of
            // (0,0,800,600) with size 8 gives squares at (0,0), (0,592), (792,592) and (792,0).
            if(clipview)
            {
                // ClipView Rect 적용
                Graphics.DrawTexture(new Rect(tRect.x , tRect.y , size, size), NTool.m_BoundFill, 5, 5, 5, 6);
                Graphics.DrawTexture(new Rect(tRect.x , tRect.height - size, size, size), NTool.m_BoundFill, 5, 5, 5, 6);
                Graphics.DrawTexture(new Rect(tRect.width - size, tRect.height - size, size, size), NTool.m_BoundFill, 5, 5, 5, 6);
                Graphics.DrawTexture(new Rect(tRect.width - size, tRect.y, size, size), NTool.m_BoundFill, 5, 5, 5, 6);        
            }
            else
			{
				// With a parent, tRect is a normal x/y/width/height rectangle, so corners are
				// offset from x and y.
				if(m_guiParent != null)
				{
	                Graphics.DrawTexture(new Rect(tRect.x , tRect.y , size, size), NTool.m_BoundFill, 5, 5, 5, 6);
	                Graphics.DrawTexture(new Rect(tRect.x , tRect.y+tRect.height - size, size, size), NTool.m_BoundFill, 5, 5, 5, 6);
	                Graphics.DrawTexture(new Rect(tRect.x + tRect.width - size, tRect.y+tRect.height - size, size, size), NTool.m_BoundFill, 5, 5, 5, 6);
	                Graphics.DrawTexture(new Rect(tRect.x + tRect.width - size, tRect.y, size, size), NTool.m_BoundFill, 5, 5, 5, 6);
				}
				else
				{
	                // Self Screen 적용
        		    tRect = m_Property.m_ClipView;
	                // A root element ignores the passed tRect and marks its own clip view, again
	                // reading width and height as edges.
	                Graphics.DrawTexture(new Rect(tRect.x , tRect.y , size, size), NTool.m_BoundFill, 5, 5, 5, 6);
	                Graphics.DrawTexture(new Rect(tRect.x , tRect.height - size, size, size), NTool.m_BoundFill, 5, 5, 5, 6);
	                Graphics.DrawTexture(new Rect(tRect.width - size, tRect.height - size, size, size), NTool.m_BoundFill, 5, 5, 5, 6);
	                Graphics.DrawTexture(new Rect(tRect.width - size, tRect.y, size, size), NTool.m_BoundFill, 5, 5, 5, 6);
	        	}
			}
        }
    }

    //===========================================================
    //  for Alignment function
    //===========================================================

    public int ClipViewTop(Rect child)
    {
        return (int)(m_Property.m_ClipView.y + child.y);
    }

    public int ClipViewBottom(Rect child)
    {
        // Bottom edge minus child height plus the child's y offset: clip height 600, child height
        // 50, y -10 gives 540.
        return (int)(m_Property.m_ClipView.height - child.height + child.y);
    }

    public int ClipViewLeft(Rect child)
    {
        return (int)(m_Property.m_ClipView.x + child.x); 
    }

    public int ClipViewRight(Rect child)
    {
        // Right edge minus child width plus the child's x offset: clip width 800, child width 200,
        // x 0 gives 600.
        return (int)(m_Property.m_ClipView.width - child.width + child.x); 
    }

    public int ClipViewHorizontalCenter(Rect child)
    {
        // Midpoint between left and right edges: clip x 100, width 800, child width 200, x 0 gives
        // (100+800-200)*0.5 = 350.
        return (int)((m_Property.m_ClipView.x + m_Property.m_ClipView.width - child.width)*0.5f + child.x); 
    }    

    public int ClipViewVerticalCenter(Rect child)
    {
        return (int)((m_Property.m_ClipView.y + m_Property.m_ClipView.height - child.height)*0.5f + child.y); 
    }

    public int ClipViewWidth()
    {
        // Right edge minus left edge, truncated to int: a clip view of (100,0,800,600) gives 700.
        return (int)(m_Property.m_ClipView.width-m_Property.m_ClipView.x); 
    }

    public int ClipViewHeight()
    {
        return (int)(m_Property.m_ClipView.height-m_Property.m_ClipView.y);
    }
}

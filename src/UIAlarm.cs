/*
 * Draws two flashing side bars while toggled on, swapping each bar between two textures every 0.3
 * seconds of repaint time. ToggleOn starts the flash with a fresh timer, ToggleOff stops the
 * drawing, and isOn reports the state.
 */
using UnityEngine;

public class UIAlarm : MonoBehaviour
{
    private NPanel[] m_Bar;
    private bool     m_Toggle;
    private float    m_Time;
    private int      m_Inx;

    private Texture2D[] m_TexLeft;
    private Texture2D[] m_TexRight;
    
    void Start()
    {
        m_Toggle = false;
        m_TexLeft    = new Texture2D[2];
        m_TexLeft[0] = NTool.LoadTexture2D("Img/TimeFlash01_1");
        m_TexLeft[1] = NTool.LoadTexture2D("Img/TimeFlash02_1");
        m_TexRight    = new Texture2D[2];
        m_TexRight[0] = NTool.LoadTexture2D("Img/TimeFlash01_2");
        m_TexRight[1] = NTool.LoadTexture2D("Img/TimeFlash02_2");
        
        m_Bar = new NPanel[2];
        // Index 0 is the right bar and takes the right-hand textures; index 1 is the left bar.
        m_Bar[0] = (NPanel)NTool.FindComponent("UIAlarm/RightBar");
        m_Bar[1] = (NPanel)NTool.FindComponent("UIAlarm/LeftBar");
    }
    
    public bool isOn()
    {
        return m_Toggle;
    }

    public void ToggleOn()
    {
        m_Toggle = true;
        m_Time = 0;
    }
    
    public void ToggleOff()
    {
        m_Toggle = false;
    }

    private void OnGUI()
    {
        if( m_Toggle==false )
        {
            return ;
        }
        m_Bar[0].OnDrawGUI();
        m_Bar[1].OnDrawGUI();
        
        // OnGUI runs once per GUI event, so the time is counted on the repaint alone.
        if( Event.current.type==EventType.Repaint )
            m_Time += Time.deltaTime;
        if( m_Time>0.3f )
        {
            m_Time = 0.0f;
            // Alternates 0, 1, 0 and so on. The bars drawn earlier in this call keep the old
            // texture until the next repaint.
            m_Inx = (m_Inx+1)%2;
            m_Bar[0].normalBackground = m_TexRight[m_Inx];
            m_Bar[1].normalBackground = m_TexLeft[m_Inx];
        }
    }
}

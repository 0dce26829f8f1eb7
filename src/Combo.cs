/*
 * Counts chained hits into a combo shown on a Val number label. Each UpdateCombos call restarts a
 * 1.7 second window, which Update advances through CheckCombo unless paused; when the window runs
 * out the chain ends and the effect panel hides. Update writes the count to the label every frame,
 * paused or not.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Combo : MonoBehaviour
{
    public int m_Combos;
    private bool m_Start;
    private float m_TimeCombo;

    private NPanel m_ComobEffect;
    
    private Number         m_ComboCnt;
    private NAnimateScale m_AnimateScale;
    
    private bool m_isPause;
    
    void Awake() 
    {
        m_ComobEffect = gameObject.GetComponent<NPanel>();
        
        m_ComboCnt = (Number)NTool.GetChildComponent(gameObject, "Val");
        m_ComboCnt.SetValue(0);
        
        GameObject obj = NTool.GetChildGameObject(gameObject, "Val");
        m_AnimateScale = obj.GetComponent<NAnimateScale>();
    }
    
    public void Pause() 
    {
        m_isPause = true;
    }
    
    public void Resume() 
    {
        m_isPause = false;
        // Zeroing the timer gives the chain a full 1.7 s after a pause, instead of continuing the
        // partial count.
        m_TimeCombo=0;
    }
    
    public void Reset()
    {
        m_Start=false;
        m_isPause=false;
        m_TimeCombo=0.0f;
        m_Combos = 0;

        m_ComobEffect.show = false;
    }

    public int UpdateCombos()
    {
        // The first hit only opens the chain and returns 0; the count and the effect start from
        // the second hit. Example: three hits within 1.7 s of each other return 0, 1, 2.
        if( m_Start==false )
        {
            m_TimeCombo=0.0f;
            m_Combos=0;
            m_Start=true;
        }
        else
        {
            m_TimeCombo=0.0f;
            m_Combos++;
            
			if( m_Combos>99 )
			{
				m_Combos = 99;
			}
            
			if( m_Combos>=1 )
			{
                m_ComobEffect.show = true;
                m_AnimateScale.Play();
			}
        }
        return m_Combos;
    }
    
    void CheckCombo()
    {        
        if( m_Start==true )
        {
            m_TimeCombo += Time.deltaTime;
            // The gap is measured in unpaused frame time since the last UpdateCombos. Past 1.7 s
            // the chain ends, and the next hit starts over.
            if( m_TimeCombo>1.7f )
            {
                m_TimeCombo=0.0f;
                m_Combos=0;
                m_Start=false;
                m_ComobEffect.show = false;
            }
        }     
    }

    void Update()
    {
        if( m_isPause==false )
        {
            CheckCombo();    
        }
        m_ComboCnt.SetValue(m_Combos);
    }
}

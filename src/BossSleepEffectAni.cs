/*
 * Flies a pooled sleep effect panel along a quadratic curve from m_From, pulled toward m_Middle,
 * to m_To while it grows and fades, then returns it to Scene.m_ObjectManager. Play resets its
 * state and starts the run, and Update advances it each frame until the curve parameter reaches 1.
 */
using UnityEngine;

public class BossSleepEffectAni : MonoBehaviour
{
    private bool m_Start                    = false;

    public float m_Speed                    = 1.0f;

    public Vector3 m_From                   = Vector3.zero;
    public Vector3 m_Middle                 = Vector3.zero;
    public Vector3 m_To                     = Vector3.zero;

    private float m_Time                    = 0;

    private float m_ScaleAni                = 0f;

    private float m_Alpha                   = 1.0f;

    NPanel m_Self;
        
    void Update ()
    {
        if(m_Start == true)
            UpdatePosition();
    }

    /// <summary>
    /// Caches the panel and resets scale, alpha and time, so a pooled instance starts each run the
    /// same way.
    /// </summary>
    public void Play()
    {
        m_Self                              = gameObject.GetComponent<NPanel>();
        
        m_Self.scale                        = 0.7f;
        m_ScaleAni                          = 0.7f;
    
        m_Self.m_Color.a                    = 1.0f;
        m_Alpha                             = 1.0f;

        m_Time                              = 0;
        m_Start                             = true;

    }

    void UpdatePosition()
    {
        // m_Speed scales the curve parameter: at 1 the flight lasts one second, and at 2 it lasts
        // half a second.
        m_Time                              += Time.deltaTime * m_Speed;

        float time                          = 1.0f;
        if( m_Time > time)
        {
            m_Time                          = time;
            m_Start                         = false;
        }
        
        if(m_Time > 0.7f)
        {
            // Fades at 2 per second only after the parameter passes 0.7. This rate ignores
            // m_Speed, so at speed 1 alpha is about 0.4 when the object is pooled.
            m_Alpha                         -= Time.deltaTime * 2;
            if(m_Alpha < 0.0f)
                m_Alpha                     = 0.0f;

            m_Self.m_Color.a                = m_Alpha;
            
        }
        
        // Growth also ignores m_Speed: starting from 0.7, the scale reaches about 1.1 after one
        // second.
        m_ScaleAni                          += Time.deltaTime * 0.4f;
        m_Self.scale                        = m_ScaleAni;

        float timeValue                     = m_Time;
        if(timeValue > time)
            timeValue                       = time;
    
        float t2                            = timeValue * timeValue;
        float tn                            = time - timeValue;
        float tn2                           = tn * tn;
    
        Vector3 newPos                      = Vector3.zero;
            
        // Quadratic Bézier weights are (1-t)², 2t(1-t) and t². At t 0.5 the point is a quarter
        // From, half Middle and a quarter To. Only x and y are applied to the panel.
        newPos.x                            = (m_From.x * tn2) + (2 * m_Middle.x * tn * timeValue) + (m_To.x * t2);
        newPos.y                            = (m_From.y * tn2) + (2 * m_Middle.y * tn * timeValue) + (m_To.y * t2);
        newPos.z                            = (m_From.z * tn2) + (2 * m_Middle.z * tn * timeValue) + (m_To.z * t2);

        Rect pos                            = new Rect(m_Self.position);
        pos.x                               = newPos.x;
        pos.y                               = newPos.y;
        m_Self.position                     = pos;

        if(m_Start == false)
            Scene.m_ObjectManager.PutSleepObj(gameObject);
    }
}

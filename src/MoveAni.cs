/*
 * Moves a pooled GUI popup, such as a combo, damage or text effect, a fixed distance in one
 * direction and fades it with its children over the second half of the trip. Move records the
 * start, computes the target and starts the base NAnimation. OnAnimateUpdate interpolates by the
 * base's rate, and Update writes the result to the element. OnAnimateEnd then fires m_Notify,
 * which calls OnAnimateShow to pool or destroy the object.
 */
using UnityEngine;

public class MoveAni : NAnimation
{
    private NBaseGUI      m_Self;

    public eMoveDirection m_Direction       = eMoveDirection.Up;
    public eMoveObjectType m_ObjTectype     = eMoveObjectType.EffectCombo;

    public int            m_Distance        = 30;

           Vector2        m_From            = Vector2.zero;
           Vector2        m_To              = Vector2.zero;
           Vector2        m_Evaluate        = Vector2.zero;

           float          m_Alpha           = 1.0f;

    public NEvent         m_Notify          = new NEvent();
    
    public void Move()
    {
        m_Self              = gameObject.GetComponent<NBaseGUI>();

        m_Alpha             = 1.0f;
        m_Self.m_Color.a    = 1.0f;

        // Each direct child is expected to carry an NBaseGUI. Resetting alpha here undoes the
        // previous run's fade on a pooled object.
        foreach( Transform tr in m_Self.transform )
        {
            NBaseGUI go         = tr.GetComponent<NBaseGUI>();
            go.m_Color.a        = 1.0f;
        }

        m_From.y            = m_Self.position.y;
        m_From.x            = m_Self.position.x;

        switch(m_Direction)
        {
            // Up subtracts from y, so y grows downward in this GUI space. With m_Distance 30, an
            // Up move from y 100 ends at y 70.
            case eMoveDirection.Up:     m_To.x          = m_From.x;
                                        m_To.y          = m_From.y - m_Distance;
                                        break;
                                        
            case eMoveDirection.Right:  m_To.x          = m_From.x + m_Distance;
                                        m_To.y          = m_From.y;
                                        break;

            case eMoveDirection.Down:   m_To.x          = m_From.x;
                                        m_To.y          = m_From.y + m_Distance;
                                        break;

            case eMoveDirection.Left:   m_To.x          = m_From.x - m_Distance;
                                        m_To.y          = m_From.y;
                                        break;
        }

        // The end notification is routed by method name to OnAnimateShow on this object.
        m_Notify.SetNotify(gameObject, "OnAnimateShow");
        Play();
    }

    public void OnAnimateShow()
    {
        switch(m_ObjTectype)
        {
            case eMoveObjectType.EffectCombo: Scene.m_ObjectManager.PutComboObj(gameObject);
                                              break;

            case eMoveObjectType.EffectDamage: Scene.m_ObjectManager.PutDamageObj(gameObject);
                                               break;

            case eMoveObjectType.EffectText: Scene.m_ObjectManager.PutTextObj(gameObject);
                                               break;

            // Types without a pool are destroyed.
            default: Destroy(gameObject);
                                              break;
        }
    }

    public override void OnAnimateUpdate(float Rate) 
    {
        m_Evaluate.x                    = Mathf.Lerp(m_From.x, m_To.x, Rate);
        m_Evaluate.y                    = Mathf.Lerp(m_From.y, m_To.y, Rate);
    }

    public override void OnAnimateEnd() 
    {
        m_Notify.OnNotify();
    }

    void Update()
    {
        // m_Self is null until Move runs, so an instance that was never started does nothing.
        if(m_Self != null)
        {
            if(State() == eAnimationState.Update)
            {
                KeframeUpdate();

                Rect pos            = m_Self.position;
                pos.x               = m_Evaluate.x;
                pos.y               = m_Evaluate.y;
                m_Self.position     = pos;
                
                float mid           = Vector2.Distance(m_From, m_To) * 0.5f;
                float evaluate      = Vector2.Distance(m_Evaluate, m_From);

                // Fading starts once the element is past half the distance; in the Up example,
                // above y 85. Alpha drops 1.1 per second, and the children follow the same value.
                if(evaluate > mid)
                {
                    m_Alpha -= Time.deltaTime * 1.1f;
                    
                    if(m_Alpha < 0.0f)
                        m_Alpha = 0.0f;

                    m_Self.m_Color.a = m_Alpha;

                    foreach( Transform tr in m_Self.transform )
                    {
                        NBaseGUI go         = tr.GetComponent<NBaseGUI>();
                        go.m_Color.a        = m_Alpha;
                    }
                }
            }
        }
    }
}

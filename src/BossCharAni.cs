/*
 * Animates a boss or slime sprite inside its parent panel. Update runs a fixed order each frame:
 * pick a new animation when the timer runs out, walk horizontally, apply a test hit, then advance
 * the hit shake. m_Tick is the shared countdown for the current animation. m_isDamage pauses
 * picking and walking until the hit time ends, and m_isDead stops all of it. Start must find the
 * NSpriteAnimator and the parent NPanel before Update runs.
 */
using UnityEngine;

public class BossCharAni : MonoBehaviour
{
    private NSpriteAnimator		m_BossCharObj           = null;
    private NPanel				m_BossAreaObj           = null;

    private NSprite				m_Effect                = null;

    /// <summary>
    /// Seconds per animation, indexed by the integer value of the eBossCharAniSeq or
    /// eSlimeCharAniSeq member being played. m_SlimAniTime is read only by the slime branch of
    /// RandomMoveOrIdle.
    /// </summary>
    private float[]				m_BossAniTime           = { 1f,     1f,  1f,  1f,  1f,  3f };
    private float[]             m_SlimAniTime           = { 1f,     1f,  3f};

    private float				m_Tick                  = 0f;

    public 	eCharType			m_CharacterType         = eCharType.Slime;
            /// <summary>
            /// Horizontal walk direction: +1 moves right and -1 moves left, flipped at the panel
            /// edges.
            /// </summary>
            float				m_Direction             = 1;
            /// <summary>
            /// Alternates between +1 and -1, so successive shake steps move the sprite 10 units one
            /// way and then back.
            /// </summary>
            float				m_ShakeDireciton        = 1;

            bool				m_isDamage              = false;

            bool				m_isDead                = false;

    /// <summary>
    /// Setting this true makes the next Update call Damage once, then clears it.
    /// </summary>
    public 	bool				m_TestDamage            = false;

    /// <summary>
    /// Position to restore after a shake or on death. Its y is replaced with m_OriginY before every
    /// use.
    /// </summary>
    private Rect                m_OrginPos;
    private float               m_OriginY;
    private float               m_ShakeTick             = 0f;
	void Start()
	{
		GameObject go				= gameObject.transform.parent.gameObject;

		m_BossAreaObj				= go.GetComponent<NPanel>();
		m_BossCharObj				= gameObject.GetComponent<NSpriteAnimator>();
        
        // The optional Effect child is a hit overlay, and its end notification hides it again.
        m_Effect                    = (NSprite)NTool.GetChildComponent(gameObject, "Effect");

        if(m_Effect != null)
            m_Effect.SetNotify(gameObject, "OnAnimateEndDamageEffect");
        

        switch(m_CharacterType)
        {
            case eCharType.Boss:    m_BossCharObj.animIndex = (int)eBossCharAniSeq.Laugh;
									m_Tick                  = m_BossAniTime[(int)eBossCharAniSeq.Laugh];
                                    break;
            case eCharType.Slime:   m_BossCharObj.animIndex = (int)eSlimeCharAniSeq.Walk;
                                    m_Tick                  = m_BossAniTime[(int)eSlimeCharAniSeq.Walk];
                                    break;
        }

        // Baseline height that the shake's vertical jitter is undone to.
        m_OriginY                  = m_BossCharObj.position.y;
		m_BossCharObj.Play();
	}

	private void RandomMoveOrIdle()
	{
		if(m_isDamage == true || m_isDead == true) 
			return;

		// Counts down the current animation. When it drops below zero, a new animation is chosen
		// and the timer is refilled from its table entry.
		m_Tick						-= Time.deltaTime;

		if (m_Tick < 0)
		{
            int ani                  = 0;
            switch(m_CharacterType)
            {
                // Random.Range with ints excludes the upper bound, so the boss picks only Laugh or
                // Walk.
                case eCharType.Boss :   ani = Random.Range((int)eBossCharAniSeq.Laugh, (int)eBossCharAniSeq.Walk+1);
                                        m_Tick                  = m_BossAniTime[ani];
                                        break;
                case eCharType.Slime :  ani = (int)eSlimeCharAniSeq.Walk;
                                        m_Tick                  = m_SlimAniTime[ani];
                                        break;
            }

            m_BossCharObj.animIndex     = ani;
			m_BossCharObj.Play();
		}
	}

    private void ProcessMove()
	{
		if(m_isDamage == true || m_isDead == true) 
			return;

		// Only Walk, for the boss or the slime, actually moves; the other state stands still.
		if	(
                (m_CharacterType == eCharType.Boss && m_BossCharObj.animIndex == (int)eBossCharAniSeq.Walk) ||
                (m_CharacterType == eCharType.Slime && m_BossCharObj.animIndex == (int)eSlimeCharAniSeq.Walk)
            )
		{
			Rect position			= m_BossCharObj.position;
			// Moves 30 units per second. For example, with an area 480 wide and a sprite 100 wide
			// at scale 1, an x of 381 is clamped to 380 and the direction turns left.
			position.x				+= Time.deltaTime * m_Direction * 30;

			Rect areaposition		= m_BossAreaObj.position;

			if	(
                    m_Direction > 0 &&
                    position.x + (position.width*m_BossCharObj.scale) > areaposition.width 
                )
			{
				position.x			= areaposition.width - (position.width * m_BossCharObj.scale);
				m_Direction			= -1f;
			}
			else if	(
                        m_Direction < 0 &&
                        position.x < 0
                    )
			{
				position.x			= 0f;
				m_Direction			= 1f;
			}

			m_BossCharObj.position	= position;
		}
	}

    public void OnAnimateEndDamageEffect()
    {
        if(m_Effect != null)
            m_Effect.show = false;
    }

    public void Damage()
    {
        if(m_isDead == true)
            return;

        int ani                     = 0;
        switch(m_CharacterType)
        {
            // Picks Hit_Leg through Hit_Eye inclusive, because of the +1 on the exclusive upper
            // bound.
            case eCharType.Boss :   ani = Random.Range((int)eBossCharAniSeq.Hit_Leg, (int)eBossCharAniSeq.Hit_Eye+1);
                                    m_Tick                  = m_BossAniTime[ani];
                                    break;
            case eCharType.Slime :  ani = (int)eSlimeCharAniSeq.Hit;
                                    m_Tick                  = m_BossAniTime[ani];
                                    break;
        }

        // Remembers the position at the first hit so the shake can be undone when the damage time
        // runs out; a hit mid-shake keeps it.
        if(m_isDamage == false)
            m_OrginPos              = m_BossCharObj.position;
        m_isDamage                  = true;

        m_BossCharObj.animIndex     = ani;
        m_BossCharObj.Play();

        // The overlay restarts from frame 0 on every hit, even if the previous one is still
        // showing.
        if(m_Effect != null)
        {
            m_Effect.show           = true;
            m_Effect.drawIndex      = 0;
            m_Effect.Play();
        }   
    }

	private void ProcessDamage()
	{
        if(m_isDead == true)
	        return;

		if (m_isDamage == true)
		{
			m_Tick					-= Time.deltaTime;
            m_ShakeTick             += Time.deltaTime;


            // Every 0.14 s the sprite steps 10 units in the alternating direction and jitters up
            // to 2 units vertically, so x flips between two spots 10 apart.
            if(m_ShakeTick > 0.14f)
            {
                Rect position           = m_BossCharObj.position;
                Vector2 circle          = Random.insideUnitCircle;
                position.x              += m_ShakeDireciton * 10;
                position.y              += circle.y * 2;
                m_BossCharObj.position  = position;
                m_ShakeTick             = 0;
                m_ShakeDireciton        *= -1;
            }

			if (m_Tick < 0)
			{
				// When the hit time runs out, the pre-hit x and the baseline y are restored.
				// RandomMoveOrIdle then picks the next animation at once, because m_Tick is
				// already negative.
				m_isDamage				= false;

                m_OrginPos.y            = m_OriginY;
                m_BossCharObj.position  = m_OrginPos;
				RandomMoveOrIdle();
			}
		}
	}

    private void RandomTestDamage()
    {
        if(m_TestDamage == true)
		{
			m_TestDamage				= false;
			Damage();
		}
    }

    public void Dead()
    {
        // From here on Damage, RandomMoveOrIdle, ProcessMove and ProcessDamage all return early,
        // so this class never replaces the faint animation.
        m_isDead                        = true;
        int ani                         = 0;
        switch(m_CharacterType)
        {
            case eCharType.Boss :   ani                     = (int)eBossCharAniSeq.Faint;
                                    m_Tick                  = m_BossAniTime[ani];
                                    break;
            case eCharType.Slime :  ani                     = (int)eSlimeCharAniSeq.Faint;
                                    m_Tick                  = m_BossAniTime[ani];
                                    break;
        }

        m_BossCharObj.animIndex         = ani;

        // Mid-shake it faints where it was hit; otherwise where it stands.
        if(m_isDamage == false)
            m_OrginPos                  = m_BossCharObj.position;
        m_OrginPos.y                    = m_OriginY;    
        m_BossCharObj.position          = m_OrginPos;
        m_BossCharObj.Play();
    }

	void Update()
	{
		// A test hit issued this frame is shaken in the same frame's ProcessDamage, and movement
		// runs before any damage is processed.
		RandomMoveOrIdle();
		ProcessMove();

		RandomTestDamage();
		ProcessDamage();
	}
}

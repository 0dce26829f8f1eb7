/*
 * Runs a pooled item or letter pickup that flies across the screen and can be tapped to collect
 * it. Play caches the panel, resets the flight and sets a Pattern2 curve. Update then moves the
 * pickup along that quadratic curve and pools it when the parameter reaches 1, while OnGUI checks
 * for a tap. A tap in OnClickItem plays a sound and a particle, applies the reward for m_ItemID
 * through PlayerInfo, m_PlayWnd or m_Game, and pools the object early.
 */
using UnityEngine;

public class ItemEffectAni : MonoBehaviour
{
    /// <summary>
    /// Reward kind as an eItemBlock integer. An ID that matches no case still plays the sound and
    /// particle and is pooled, but gives no reward.
    /// </summary>
    public int m_ItemID                     = -1;

    public float m_Speed                    = 1.0f;

    public Vector3 m_From                   = Vector3.zero;
    public Vector3 m_Middle                 = Vector3.zero;
    public Vector3 m_To                     = Vector3.zero;
    
    private float m_Time                    = 0;

    private bool m_Start                    = false;
    /// <summary>
    /// Set on the first accepted tap, so repeated taps collect the item only once. This includes
    /// OnGUI running several times in one frame.
    /// </summary>
    private bool m_isPause                  = false;


    public PlayGame m_Game;
    public UIPlayBase m_PlayWnd;

    //////////////////////////////////////////
    
    NPanel m_Self;
        
    void Update ()
    {
        if(m_Start == true)
            UpdatePosition();
    }

    void OnGUI ()
    {
        if(m_Start == true)
            InputTouchPosition();
    }

    /// <summary>
    /// Pattern2 reads the panel's current position, so the item must already sit at its starting
    /// point before Play.
    /// </summary>
    public void Play()
    {
        m_Self                              = gameObject.GetComponent<NPanel>();
        m_Time                              = 0;
        m_Start                             = true;
        m_isPause                           = false;

        Pattern2();
    }

	private void InputMousePositon()
	{
		if (Input.GetMouseButtonDown(0))
		{
            Vector2 gpos                    = Input.mousePosition;
			if(m_Self.Contains(gpos) == true)
				OnClickItem();
		}
	}

	private void InputTouchPosition()
	{
		if (Input.touchCount == 1)
		{
			Touch touch						= Input.GetTouch(0);

			if (touch.phase == TouchPhase.Began)
			{
				Vector2 gpos                = touch.position;
				if(m_Self.Contains(gpos) == true)
					OnClickItem();
			}
		}
	}

    public void Pattern1()
    {
        // Bends the curve through a random x on the opposite half at two fifths of the screen
        // height, and ends at the full height.
        int halfWidth                       = (int)m_Self.m_Resolution.m_Width / 2;
        
        if(m_Self.position.x > halfWidth)
        {
            m_From.x                        = m_Self.position.x;
            m_From.y                        = m_Self.position.y;

            m_Middle.x                      = Random.Range(-150,halfWidth);
            m_Middle.y                      = m_Self.m_Resolution.m_Height/5 * 2;

            m_To.x                          = Random.Range(-150, halfWidth);
            m_To.y                          = m_Self.m_Resolution.m_Height;
        }
        else
        {
            m_From.x                        = m_Self.position.x;
            m_From.y                        = m_Self.position.y;

            m_Middle.x                      = Random.Range(halfWidth, m_Self.m_Resolution.m_Width);
            m_Middle.y                      = m_Self.m_Resolution.m_Height/5 * 2;

            m_To.x                          = Random.Range(halfWidth, m_Self.m_Resolution.m_Width);
            m_To.y                          = m_Self.m_Resolution.m_Height;
        }
    }

    public void Pattern2()
    {
        int halfWidth                       = (int)m_Self.m_Resolution.m_Width / 2;
        
        // Items on the right half land on the left, and items on the left land on the right. The
        // control point keeps the start x at y -350. With width 480, an item at x 300 gets a
        // target x from -150 to 239, since the integer Random.Range excludes its upper bound.
        if(m_Self.position.x > halfWidth)
        {
            m_From.x                        = m_Self.position.x;
            m_From.y                        = m_Self.position.y;

            m_Middle.x                      = m_Self.position.x;
            m_Middle.y                      = -350;

            m_To.x                          = Random.Range(-150, halfWidth);
            m_To.y                          = m_Self.m_Resolution.m_Height;
        }
        else
        {
            m_From.x                        = m_Self.position.x;
            m_From.y                        = m_Self.position.y;

            m_Middle.x                      = m_Self.position.x;
            m_Middle.y                      = -350;

            m_To.x                          = Random.Range(halfWidth, m_Self.m_Resolution.m_Width);
            m_To.y                          = m_Self.m_Resolution.m_Height;
        }
    }

	void UpdatePosition()
	{
		// m_Speed scales the curve parameter, which is clamped to 1. Reaching 1 stops the flight,
		// and the object is pooled below.
		m_Time += Time.deltaTime * m_Speed;

		float time 						= 1.0f;
		if( m_Time > time )
		{
			m_Time						= time;
			m_Start						= false;
		}

		float timeValue					= m_Time;
		if(timeValue > time)
			timeValue					= time;

		float t2 						= timeValue * timeValue;
		float tn 						= time - timeValue;
		float tn2						= tn * tn;

		Vector3 newPos 					= new Vector3();

		// Bézier weights on From, Middle and To. At t 0.2 they are 0.64, 0.32 and 0.04. Only x and
		// y reach the panel.
		newPos.x 						= (m_From.x * tn2) + (2 * m_Middle.x * tn * timeValue) + (m_To.x * t2);
		newPos.y 						= (m_From.y * tn2) + (2 * m_Middle.y * tn * timeValue) + (m_To.y * t2);
		newPos.z 						= (m_From.z * tn2) + (2 * m_Middle.z * tn * timeValue) + (m_To.z * t2);

		Rect pos 						= new Rect(m_Self.position);
		pos.x 							= newPos.x;
		pos.y 							= newPos.y;
		m_Self.position					= pos;

		if(m_Start == false)
            Scene.m_ObjectManager.PutItemObj(gameObject);
	}

    public void OnClickItem()
    {
        // Taps are ignored while the curve parameter is below 0.15, which is the first 0.15 s at
        // speed 1.
        if(m_Time < 0.15f)
            return;

        if(m_isPause == true)
            return;

        m_isPause                       = true;
        
        Scene.m_SoundEffectObj2.PlayTouch();

        GameObject obj                  = Scene.m_ObjectManager.GetItemClearParticleObj();
        // Places the collect particle at the world point the panel maps to and resets its scale.
        Vector3 WorldPoint              = m_Self.ScreenToWorldPoint(9.0f);
        obj.transform.position          = WorldPoint;
        obj.transform.localScale        = new Vector3(1.0f, 1.0f, 1.0f);

        obj.GetComponent<ParticleSystem>().Play();
        
        // IDs from B up to but not including BonusMax are the letters; Refresh and later values
        // are the items and reward kinds below.
        if((int)eItemBlock.B <= m_ItemID && m_ItemID < (int)eItemBlock.BonusMax)
        {
            m_PlayWnd.OnAddBonusItem( (eItemBlock)m_ItemID );
        }
        else
        {
            switch((eItemBlock)m_ItemID)
            {
                // Gold adds the eGoods value to the run's gold total and shows it in the play
                // window. Points and keys change only PlayerInfo.
                case eItemBlock.Gold2:      PlayerInfo.m_GainGolds+=(int)eGoods.Gold2;
                                            m_PlayWnd.OnAddGold( (int)eGoods.Gold2 );
                                            break;
                case eItemBlock.Gold5:      PlayerInfo.m_GainGolds+=(int)eGoods.Gold5;
                                            m_PlayWnd.OnAddGold( (int)eGoods.Gold5 );
                                            break;
                case eItemBlock.Gold10:     PlayerInfo.m_GainGolds+=(int)eGoods.Gold10;
                                            m_PlayWnd.OnAddGold( (int)eGoods.Gold10 );
                                            break;
                case eItemBlock.Point100:   PlayerInfo.m_Score+=(int)eGoods.Point100;
                                            break;
                case eItemBlock.Point500:   PlayerInfo.m_Score+=(int)eGoods.Point500;
                                            break;
                case eItemBlock.Point1000:  PlayerInfo.m_Score+=(int)eGoods.Point1000;
                                            break;
                case eItemBlock.Key:       PlayerInfo.m_GainKeys++;
                                            break;


                case eItemBlock.Refresh:    PlayerInfo.AddItem(m_ItemID, 1);
                                            m_PlayWnd.OnAddRefreshItem(eItemBlock.Refresh);
                                            break;

                // Adds one refresh item and the play time together.
                case eItemBlock.RefreshAndTime: PlayerInfo.AddItem((int)eItemBlock.Refresh,1);
                                                m_PlayWnd.AddPlayTime((int)eGoods.RefreshAndTime);
                                                m_PlayWnd.OnAddRefreshItem(eItemBlock.Refresh);
                                                break;

                case eItemBlock.Time:       m_PlayWnd.AddPlayTime( (int)eGoods.Time );
                                            break;

                // Clears random blocks through the game, passing the play window's GameObject and
                // the OnCheckGameFinish method name for the callback.
                case eItemBlock.BigBomb:    m_Game.ClearRandomSelectBlocksOfStage(m_PlayWnd.gameObject, "OnCheckGameFinish");
                                            break;
            }
        }

        // Pooled at once rather than at the curve's end. Clearing m_Start stops Update and OnGUI
        // from moving or tapping it afterwards.
        Scene.m_ObjectManager.PutItemObj(gameObject);

        m_Start = false;
    }
}

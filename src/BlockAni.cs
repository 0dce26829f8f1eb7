/*
 * Drives one puzzle block's visual state: it slices the object's single legacy animation clip into
 * named sub-clips, switches which of three child objects is shown, and spawns pooled particles and
 * a select-effect object from Scene.m_ObjectManager. Callers drive it through Play with an
 * eBlockAni value. Animation events raised by the sliced clips call the OnStopAni handlers, which
 * chain into the next state. Init must run before Play or the texture methods, because they use
 * the child transforms it looks up. Each success state marks the block deleted, so it ignores
 * further Play calls, and destroys it 0.1 s later.
 */
using UnityEngine;
using System.Collections;

public class BlockAni : MonoBehaviour
{
    /// <summary>
    /// Parallel tables that share one index: each row names a sub-clip, its first and last frame in
    /// the source clip, and its wrap mode. Play indexes m_AniName by the eBlockAni integer value,
    /// so the enum values it plays must match these positions.
    /// </summary>
    private static string[]         m_AniName           = {"idle"	    ,   "click1"	, "succ1"   	, "fail1"   	, "succ2"	    , "fail2"		, "click2"	};
    private static int[]            m_AniStartFrame     = {0		    ,   3			, 26			, 35			, 44			, 53			, 62		};
    private static int[]            m_AniStopFrame      = {1		    ,   23			, 32			, 41			, 50			, 59			, 82		};
    private static WrapMode[]       m_AniWrapMode       = {WrapMode.Default,   WrapMode.Once, WrapMode.Once	, WrapMode.Once	, WrapMode.Once , WrapMode.Once	, WrapMode.Loop};

    // Animation variable
    private eBlockAni               m_Animation;
    private Transform               m_Obj1;
    private Transform               m_Obj2;
    private Transform               m_Obj3;
    /// <summary>
    /// Set by SelectEffectAni and nulled once the effect has been sent back toward the pool, so the
    /// same effect is never handed back twice.
    /// </summary>
    private GameObject              m_SelectEffectAniObj;
    /// <summary>
    /// When true, AttachCreateParticle uses the bonus clear particle even outside the bonus stage.
    /// </summary>
    private bool                    m_BonusClearParticle;

	// Use this for initialization
	void Awake()
    {
        AnimationClip originClip        = animation.clip;
        for(int i=0; i<m_AniName.Length; i++)
         {
            // Sets the source clip's wrap mode from this row, then adds the row's frame range as a
            // named clip. For example, row 1 adds "click1" from frames 3 to 23 with WrapMode.Once.
            originClip.wrapMode         = m_AniWrapMode[i];
            animation.AddClip(originClip, m_AniName[i], m_AniStartFrame[i], m_AniStopFrame[i]);
        }
        // Makes the idle slice the default clip and starts it, so the block rests on frames 0 to
        // 1.
        animation.clip                  = animation["idle"].clip;
        animation.Play("idle");

        AnimationEvent AniEvent         = new AnimationEvent();
        // Unity calls the method named in functionName on this GameObject when the clip reaches
        // the event time. Here that is 0.2 s before click1 ends, and OnStopAniClick1 switches to
        // the looping click2.
        AniEvent.time                   = animation["click1"].length - 0.2f;
        AniEvent.functionName           = "OnStopAniClick1";
        animation["click1"].clip.AddEvent(AniEvent);

        AniEvent                        = new AnimationEvent();
        // fail1 and fail2 hand off only 0.2 s into their clips, to Idle and Click1 respectively.
        AniEvent.time                   = 0.2f;
        AniEvent.functionName           = "OnStopAniFail1";
        animation["fail1"].clip.AddEvent(AniEvent);

        AniEvent                        = new AnimationEvent();
        AniEvent.time                   = 0.2f;
        AniEvent.functionName           = "OnStopAniFail2";
        animation["fail2"].clip.AddEvent(AniEvent);
    }

    // Use this for initialization
    public void Init(int iBlockID)
    {
        m_SelectEffectAniObj            = null;

        // The three children are alternative looks of the block, shown one at a time by the
        // Change*Texture methods: H1 normal, H2 selected, H3 disabled.
        m_Obj1                          = this.transform.FindChild("Group01/H1");
        m_Obj2                          = this.transform.FindChild("Group01/H2");
        m_Obj3                          = this.transform.FindChild("Group01/H3");

        m_Obj1.gameObject.SetActive(true);
        m_Obj2.gameObject.SetActive(false);
        m_Obj3.gameObject.SetActive(false);
        
    }
    /// <summary>
    /// Boss테이지에서 BonuseTiem효과 이벤트가 발생했을때 BonuseTiem효과를 줌.
    /// </summary>
    /// <param name="bBonusClear"> true== BonuseTiem효과, false== 일반효과 </param>
    public void SetBonuseParticle(bool bBonusClear)
    {
        m_BonusClearParticle = bBonusClear;
    }

    public void Play(eBlockAni eAniSeq)
    {
        // If animation state is equal to delete just return.
        if (m_Animation == eBlockAni.Del)
            return;

        // Stops the current clip before switching, except when the block is idle.
        if(m_Animation != eBlockAni.Idle)
            gameObject.animation.Stop();

        // Recorded before the switch so GetAni reports the new state. The success cases then
        // overwrite it with Del through Remove.
        m_Animation             = eAniSeq;

        switch(eAniSeq)
        {
            case eBlockAni.Idle:                        RemoveSelectEffectAni();
                                                        ChangeOriginTexture();
                                                        break;

            case eBlockAni.Click1:                      RemoveSelectEffectAni();
                                                        SelectEffectAni();
                                                        ChangeSelectTexture();
                                                        break;

            case eBlockAni.Succ1:                       RemoveSelectEffectAni();
                                                        AttachCreateParticle();
                                                        Remove();
                                                        break;

            // Fail1 keeps the select effect attached and plays its fail sequence instead of
            // removing it.
            case eBlockAni.Fail1:                       FailEffectAni();
                                                        ChangeSelectTexture();
                                                        break;

            case eBlockAni.Succ2:                       RemoveSelectEffectAni();
                                                        AttachCreateParticle();
                                                        Remove();
                                                        break;

            case eBlockAni.Fail2:                       RemoveSelectEffectAni();
                                                        ChangeOriginTexture();
                                                        break;

            // Item successes are stored and played as their plain success sequence, so m_AniName
            // needs no extra rows. They skip RemoveSelectEffectAni, which leaves EnumeratorRemove
            // to return any attached effect.
            case eBlockAni.Succ1_Item:                  m_Animation             = eBlockAni.Succ1;
                                                        eAniSeq                 = eBlockAni.Succ1;
                                                        AttachCreateParticle();
                                                        Remove();
                                                        break;

            case eBlockAni.Succ2_Item:                  m_Animation             = eBlockAni.Succ2;
                                                        eAniSeq                 = eBlockAni.Succ2;
                                                        AttachCreateParticle();
                                                        Remove();
                                                        break;
        }
        // Runs after the switch, so a success state still animates while the removal coroutine
        // waits.
        gameObject.animation.Play(m_AniName[(int)eAniSeq]);
    }

    public eBlockAni GetAni()
    {
        return m_Animation;
    }

    // Stop Animation
    public void OnStopAniClick1()
    {
        Play(eBlockAni.Click2);
    }

    public void OnStopAniFail1()
    {
        Play(eBlockAni.Idle);
    }

    public void OnStopAniFail2()
    {
        Play(eBlockAni.Click1);
    }

    // Change Texture
    void ChangeSelectTexture()
    {
        m_Obj1.gameObject.SetActive(false);
        m_Obj2.gameObject.SetActive(true);
        m_Obj3.gameObject.SetActive(false);
    }

    void ChangeOriginTexture()
    {
        m_Obj1.gameObject.SetActive(true);
        m_Obj2.gameObject.SetActive(false);
        m_Obj3.gameObject.SetActive(false);
    }

    void ChangeDisableTexture()
    {
        m_Obj1.gameObject.SetActive(false);
        m_Obj2.gameObject.SetActive(false);
        m_Obj3.gameObject.SetActive(true);
    }

    void AttachCreateParticle()
    {
        GameObject obj                  = null;
        // Either a bonus stage or the SetBonuseParticle flag selects the bonus particle. Both
        // kinds come from the shared object pool.
        if(Scene.m_StageType == eStageType.Bonus_Stage || m_BonusClearParticle == true)
            obj                         = Scene.m_ObjectManager.GetBonusClearParticleObj();
        else
            obj                         = Scene.m_ObjectManager.GetClearParticleObj();

        // Parents the particle beside the block, copies its local position and rotation, and
        // resets its scale. It then moves the particle 1 unit up along its own axes, since
        // Translate defaults to local space.
        obj.transform.parent            = transform.parent;
        obj.transform.localPosition     = transform.localPosition;
        obj.transform.rotation          = transform.rotation;
        obj.transform.localScale        = new Vector3(1.0f, 1.0f, 1.0f);
        obj.transform.Translate(0.0f, 1.0f, 0.0f);

        obj.GetComponent<ParticleSystem>().Play();
    }

    void SelectEffectAni()
    {
        // The select particle is skipped on low graphics quality, but the select-effect object
        // below is attached in every case.
        if( SettingInfo.isLowGraphicQuality() == false )
        {
            GameObject obj = Scene.m_ObjectManager.GetSelectParticleObj();
            obj.transform.parent            = this.transform.parent;
            obj.transform.localPosition     = this.transform.localPosition;
            obj.transform.rotation          = this.transform.rotation;
            obj.transform.localScale        = new Vector3(1.0f, 1.0f, 1.0f);
            obj.transform.Translate(0.0f, 0.5f, 0.0f);

            obj.GetComponent<ParticleSystem>().Play();
        }

        

        m_SelectEffectAniObj            = Scene.m_ObjectManager.GetSelectBlockAniObj();
        m_SelectEffectAniObj.transform.parent           = transform.parent;
        // Unlike the particles, this copies the world position. The effect starts on its Click1
        // sequence, which chains into its looping click2.
        m_SelectEffectAniObj.transform.position         = transform.position;
        m_SelectEffectAniObj.transform.rotation         = transform.rotation;
        m_SelectEffectAniObj.transform.localScale       = new Vector3(1.0f, 1.0f, 1.0f);

        m_SelectEffectAniObj.GetComponent<BlockSelectEffectAni>().Play(eBlockSelectAniSeq.Click1);
    }

    void FailEffectAni()
    {
        // Does nothing if no select effect is attached. The effect stays referenced, so a later
        // success can still remove it.
        if(m_SelectEffectAniObj != null)
            m_SelectEffectAniObj.GetComponent<BlockSelectEffectAni>().Play(eBlockSelectAniSeq.Fail1);
    }

    void RemoveSelectEffectAni()
    {
        if(m_SelectEffectAniObj != null)
        {
            // The effect's Succ1 sequence schedules its own return to the pool after 0.2 s, so
            // this method only drops the reference.
            m_SelectEffectAniObj.GetComponent<BlockSelectEffectAni>().Play(eBlockSelectAniSeq.Succ1);
            m_SelectEffectAniObj    = null;
        }
    }

    void Remove()
    {
        // Del makes every later Play call return at once, so neither animation events nor callers
        // can restart a block that is being destroyed.
        m_Animation                 = eBlockAni.Del;
        StartCoroutine(EnumeratorRemove());
    }

    IEnumerator EnumeratorRemove()
    {
        // Short delay before destruction, during which the success clip plays.
        yield return new WaitForSeconds(0.1f);

        // Returns an effect that is still attached, which happens on the item success paths that
        // skip RemoveSelectEffectAni.
        if(m_SelectEffectAniObj != null)
            Scene.m_ObjectManager.PutSelectBlockAniObj(m_SelectEffectAniObj);

        Destroy(gameObject);

        // Destroy takes effect after the current frame, so this line still runs.
        m_SelectEffectAniObj = null;
    }

    /// <summary>
    /// 블럭을 비활성화 할때 이미지를 변경해준다.
    /// </summary>
    public void SetDiableColor()
    {
        // Shows only the H3 child; SetEnableColor brings back H1.
        ChangeDisableTexture();
    }

    public void SetEnableColor()
    {
        ChangeOriginTexture();
    }
}

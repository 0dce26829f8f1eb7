/*
 * Animates the pooled selection overlay that BlockAni attaches to a selected block. It slices its
 * legacy clip into five named sub-clips and uses animation events to chain click1 and fail1 into
 * the looping click2. Playing Succ1 hands the object back to Scene.m_ObjectManager 0.2 s later.
 */
using UnityEngine;
using System.Collections;

public class BlockSelectEffectAni : MonoBehaviour
{
    /// <summary>
    /// Same slicing tables as BlockAni without the succ2 and fail2 rows, so click2 sits at position
    /// 4. The eBlockSelectAniSeq values must match these positions.
    /// </summary>
    private static string[]     m_AniName           = {"idle"   , "click1"  , "succ1"   , "fail1"   , "click2"  };
    private static int[]        m_AniStartFrame     = {0        , 3         , 26        , 35        , 62        };
    private static int[]        m_AniStopFrame      = {1        , 23        , 32        , 41        , 82        };
    private static WrapMode[]   m_AniWrapMode       = {WrapMode.Default, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Loop};

    void Awake()
    {
        AnimationClip originClip    = animation.clip;
        for(int i=0; i<m_AniName.Length; i++)
         {
            originClip.wrapMode     = m_AniWrapMode[i];
            animation.AddClip(originClip, m_AniName[i], m_AniStartFrame[i], m_AniStopFrame[i]);
        }
        animation.clip              = animation["idle"].clip;
        animation.Play("idle");


        AnimationEvent AniEvent     = new AnimationEvent();
        AniEvent.time               = animation["click1"].length - 0.2f;
        AniEvent.functionName       = "OnStopAniClick1";
        animation["click1"].clip.AddEvent(AniEvent);

        AniEvent                  = new AnimationEvent();
        AniEvent.time               = 0.2f;
        AniEvent.functionName       = "OnStopAniSucc1";
        // Raised 0.2 s into succ1. Its handler is empty, and the coroutine started in Play returns
        // the object to the pool.
        animation["succ1"].clip.AddEvent(AniEvent);

        AniEvent                   = new AnimationEvent();
        AniEvent.time               = 0.2f;
        AniEvent.functionName       = "OnStopAniFail1";
        animation["fail1"].clip.AddEvent(AniEvent);

    }

    public void Play(eBlockSelectAniSeq eAnim)
    {
        // Stops first so a looping click2 does not keep running, then plays the sub-clip at the
        // enum's position.
        gameObject.animation.Stop();
        gameObject.animation.Play(m_AniName[(int)eAnim]);

        switch(eAnim)
        {
            case eBlockSelectAniSeq.Idle:   break;
            case eBlockSelectAniSeq.Click1: break;
            case eBlockSelectAniSeq.Succ1:  Remove();
                                            break;
            case eBlockSelectAniSeq.Fail1:  break;
            case eBlockSelectAniSeq.Click2: break;
        }
    }

    public void OnStopAniClick1()
    {
        Play(eBlockSelectAniSeq.Click2);
    }

    public void OnStopAniFail1()
    {
        Play(eBlockSelectAniSeq.Click2);
    }

    public void OnStopAniSucc1()
    {

    }

    void Remove ()
    {
        StartCoroutine(EnumeratorRemove());
	}

    IEnumerator EnumeratorRemove()
    {
        yield return new WaitForSeconds(0.2f);

        Scene.m_ObjectManager.PutSelectBlockAniObj(gameObject);
    }
}

/*
 * Plays the map's stage_ani clip 0.2 seconds after Play, and does nothing when the object has no
 * Animation component or no clips.
 */
using UnityEngine;
using System.Collections;

public class StageAni : MonoBehaviour
{
    public void Play()
    {
        StartCoroutine(Play_Coroutine());
    }
    IEnumerator Play_Coroutine()
    { 
        yield return new WaitForSeconds(0.2f);
        if (this.gameObject.animation != null)
        {
            if (this.gameObject.animation.GetClipCount() > 0)
            {
                animation.Play("stage_ani");
            }
        }
    }
}

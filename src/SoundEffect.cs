/*
 * Plays one of three short, non-looping clips on this object's single AudioSource, so starting any
 * clip cuts off the one playing before it.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour 
{
    public AudioClip m_Success = null;
    public AudioClip m_Touch = null;
    public AudioClip m_Click = null;

    /// <summary>
    /// Each play method returns at once while sound is off or its clip is unassigned. Otherwise it
    /// stops the current clip, sets the effect volume from Env.m_EffVolume and plays its clip once.
    /// </summary>
    public void PlaySucess()
    {
        if(!SettingInfo.isSoundOn())
        {
            return;
        }
        if(m_Success)
        {
            if( audio.isPlaying )
            {
                audio.Stop();
            }
            
            audio.volume	= Env.m_EffVolume;
            audio.clip		= m_Success;
            audio.loop		= false;
            audio.Play();
        }
    }
    
    public void PlayTouch()
    {
        if(!SettingInfo.isSoundOn())
        {
            return;
        }
        if(m_Touch)
        {
            if( audio.isPlaying )
            {
                audio.Stop();
            }
            
            audio.volume	= Env.m_EffVolume;
            audio.clip		= m_Touch;
            audio.loop		= false;
            audio.Play();
        }
    }

    public void PlayClick()
    {
        if(!SettingInfo.isSoundOn())
        {
            return;
        }
        if(m_Click)
        {
            if( audio.isPlaying )
            {
                audio.Stop();
            }
            
            audio.volume	= Env.m_EffVolume;
            audio.clip		= m_Click;
            audio.loop		= false;
            audio.Play();
        }
    }

}

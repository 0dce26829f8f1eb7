/*
 * Plays one looping background track, chosen by typeBGM, on this object's AudioSource, and can
 * stop or mute it.
 */
using UnityEngine;

public class SoundBGM : MonoBehaviour 
{
    public AudioClip m_MainBGM = null;
    public AudioClip m_InGameBGM = null;
    public AudioClip m_BonusBGM = null;

    private eBGM m_TypeBGM;
    public eBGM typeBGM{
        get { return m_TypeBGM; }
        set { m_TypeBGM = value; }
    }

	/// <summary>
	/// Does nothing while music is off, and leaves any current track playing. A type with no case
	/// or no assigned clip also leaves playback as it is. Otherwise the track restarts from the
	/// start, unmuted and at Env.m_BGMVolume, even if the same clip was already playing.
	/// </summary>
	public void PlayBGM()
	{
        if(!SettingInfo.isMusicOn()) 
        {
            return;
        }
        AudioClip tAudioClip = null;
        switch(m_TypeBGM)
        {
            case eBGM.Main:
                tAudioClip = m_MainBGM;
                break;
            case eBGM.Play:
                tAudioClip = m_InGameBGM;
                break;
            case eBGM.Bonus:
                tAudioClip = m_BonusBGM;
                break;
        }

        if(tAudioClip)
        {
            if( audio.isPlaying )
            {
                audio.Stop();
            }
            audio.mute	= false;
            audio.volume	= Env.m_BGMVolume;
            audio.clip		= tAudioClip;
            audio.loop		= true;
            audio.Play();
        }
	}

    public void StopBGM()
    {
        if( audio.isPlaying )
        {
            audio.Stop();
        }
    }

    /// <summary>
    /// Muting keeps the track running, so unmuting resumes it at its current point. PlayBGM always
    /// clears the mute.
    /// </summary>
    public void MuteBGM(bool isMute)
    {
        audio.mute = isMute;
    }
}

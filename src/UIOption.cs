/*
 * Options panel that toggles music and sound, opens the tutorial, uploads the title image through
 * Scene, or leaves for the exit screen. Awake sets each button face from the saved setting and
 * starts the slide-in. Each leaving button plays that slide in reverse and sets a notify target,
 * and that target destroys the panel before building the next screen. Each toggle writes its flag
 * as 0 or 1 and saves at once.
 */
using UnityEngine;

public class UIOption : MonoBehaviour {
    private Transform m_Music;
    private Transform m_Sound;
    private NAnimatePosition m_AnimatePostion;
    private void Awake() {
        m_Music = transform.FindChild("Bg/MusicBtn");
        m_Sound = transform.FindChild("Bg/SoundBtn");
        // Button faces mirror the stored settings when the panel opens; the click handlers keep
        // them in step afterward.
        if (SettingInfo.isMusicOn()) {
            m_Music.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Btn_MusicOn");
        }
        else {
            m_Music.GetComponent<NButton>().normalBackground  = NTool.LoadTexture2D("Img/Btn_MusicOff");
        }
        if (SettingInfo.isSoundOn()) {
            m_Sound.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Btn_SoundOn");
        }
        else {
            m_Sound.GetComponent<NButton>().normalBackground  = NTool.LoadTexture2D("Img/Btn_SoundOff");
        }
        m_AnimatePostion = gameObject.GetComponent<NAnimatePosition>();
        m_AnimatePostion.Play();
    }
    public void OnClickMusicBtn() {
        Scene.m_SoundEffectObj1.PlayClick();
        // Turning music off also stops the playing BGM and turning it on starts it again; the
        // sound toggle has no such side effect here.
        if (SettingInfo.isMusicOn()) {
            SettingInfo.m_MusiceOn = 0;
            m_Music.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Btn_MusicOff");
            Scene.m_BGMObj.StopBGM();
        }
        else {
            SettingInfo.m_MusiceOn = 1;
            m_Music.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Btn_MusicOn");
            Scene.m_BGMObj.PlayBGM();
        }
        SettingInfo.Save();
    }
    public void OnClickSoundBtn() {
        Scene.m_SoundEffectObj1.PlayClick();
        if (SettingInfo.isSoundOn()) {
            SettingInfo.m_SoundOn = 0;
            m_Sound.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Btn_SoundOff");
        }
        else {
            SettingInfo.m_SoundOn = 1;
            m_Sound.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Btn_SoundOn");
        }
        SettingInfo.Save();
    }
    public void OnAnimationHowToPlay() {
        Destroy(gameObject);
        Scene.OnCreate_UITutorial();
    }
    public void OnClickHowToPlayBtn() {
        Scene.m_SoundEffectObj1.PlayClick();
        // PlayReverse runs the entry slide backward, so the panel leaves the way it came in before
        // OnAnimationHowToPlay replaces it.
        m_AnimatePostion.PlayReverse();
        m_AnimatePostion.SetNotify(gameObject, "OnAnimationHowToPlay");
    }
    public void OnClickFaceBookBtn() {
        Scene.m_SoundEffectObj1.PlayClick();
        Scene.FBUploadTitleImage();
    }
    public void OnAnimationExit() {
        Destroy(gameObject);
        // BGM is unmuted before the exit screen is built.
        Scene.m_BGMObj.MuteBGM(false);
        Scene.OnCreate_UIExit();

    }
    public void OnClickExitBtn() {
        Scene.m_SoundEffectObj1.PlayClick();
        m_AnimatePostion.PlayReverse();
        m_AnimatePostion.SetNotify(gameObject, "OnAnimationExit");
    }
    public void OnAnimationClose() {
        Destroy(gameObject);
        // A play window exists only during a stage, so the timer is resumed only when one is open.
        if(Scene.m_PlayWnd != null){
            Scene.m_PlayWnd.ResumeTimer();
        }
        Scene.m_BGMObj.MuteBGM(false);
    }
    public void OnClickCloseBtn() {
        // Ignoring clicks while the slide runs keeps a second close from restarting the reverse
        // animation.
        if (m_AnimatePostion.isPlaying()) {
            return;
        }
        Scene.m_SoundEffectObj1.PlayClick();
        m_AnimatePostion.PlayReverse();
        m_AnimatePostion.SetNotify(gameObject, "OnAnimationClose");
    }
};

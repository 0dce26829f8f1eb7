/*
 * Pause panel over a running stage that toggles music and sound as the options panel does, resumes
 * play, or gives up. Awake sets the button faces from saved settings and plays the slide-in. Close
 * and Continue both play that slide backward and end in OnAnimationClose, which destroys the
 * panel, resumes the play timer and unmutes BGM.
 */
using UnityEngine;

public class UIPause : MonoBehaviour {
    private Transform m_Music;
    private Transform m_Sound;
    NAnimatePosition m_AnimatePostion;
    private void Awake() {
        m_Music = transform.FindChild("Bg/MusicBtn");
        m_Sound = transform.FindChild("Bg/SoundBtn");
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
            m_Sound.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Btn_SoundOff");
        }
        m_AnimatePostion = gameObject.GetComponent<NAnimatePosition>();
        m_AnimatePostion.Play();
    }
    public void OnClickMusicBtn() {
        Scene.m_SoundEffectObj1.PlayClick();
        // The music flag flips between 1 and 0 and is saved after each click, and the running BGM
        // is stopped or started to match.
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
    public void OnAnimationClose() {
        Destroy(gameObject);
        if (Scene.m_PlayWnd != null) {
            Scene.m_PlayWnd.ResumeTimer();
        }
        Scene.m_BGMObj.MuteBGM(false);
    }
    public void OnClickCloseBtn() {
        // Clicks during the slide are ignored, so the panel cannot be closed twice while still
        // moving.
        if (m_AnimatePostion.isPlaying()) {
            return;
        }
        Scene.m_SoundEffectObj1.PlayClick();
        m_AnimatePostion.PlayReverse();
        m_AnimatePostion.SetNotify(gameObject, "OnAnimationClose");
    }
    public void OnClickContinueBtn() {
        if (m_AnimatePostion.isPlaying()) {
            return;
        }
        Scene.m_SoundEffectObj1.PlayClick();
        m_AnimatePostion.PlayReverse();
        m_AnimatePostion.SetNotify(gameObject, "OnAnimationClose");
    }
    /// <summary>
    /// Giving up skips the slide-out: the panel is destroyed at once, BGM is muted, and the timer
    /// is not resumed.
    /// </summary>
    public void OnClickGiveUpBtn() {
        if (m_AnimatePostion.isPlaying()) {
            return;
        }
        Scene.m_SoundEffectObj1.PlayClick();
        Destroy(gameObject);
        Scene.m_BGMObj.MuteBGM(true);
        // Infinity stages have their own game-over screen; every other stage type uses the common
        // one.
        if (Scene.m_StageType == eStageType.Infinity_Stage) {
            Scene.OnCreate_UIInfinityGameOver();
        }
        else {
            Scene.OnCreate_UIGameOver();
        }
    }
}

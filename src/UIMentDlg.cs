/*
 * Shows a character dialog with one localized line per flow state. The object's NAnimatePosition
 * slides it in, and a button press slides it out again. Awake registers OnAnimateSlideEnd for the
 * entry slide, and PlayMent picks the texture pair, the text and the button handler. The button
 * handlers later reuse the same position animation with OnAnimateShowEnd as its notify target.
 * m_Step is shared between clicks so the boss dialog walks through three lines before closing, and
 * m_State decides whether closing also hands control to the stage screen.
 */
using UnityEngine;

public class UIMentDlg : MonoBehaviour {
    private NAnimatePosition m_AnimatePosition;
    private NAnimateScale m_AnimateScale;
    /// <summary>
    /// Clicks counted in the boss dialog: after the first and second a new line shows, on the third
    /// the dialog slides out and the count returns to 0.
    /// </summary>
    private int m_Step = 0;
    private eFlowState m_State;
    private void Awake() {
        m_AnimatePosition = gameObject.GetComponent<NAnimatePosition>();
        m_AnimatePosition.SetNotify(gameObject, "OnAnimateSlideEnd");

        // NextBtn may have no scale animation, so m_AnimateScale can stay null and
        // OnAnimateSlideEnd checks it.
        GameObject obj = NTool.GetChildGameObject(gameObject, "NextBtn");
        if (obj != null) {
            m_AnimateScale = obj.GetComponent<NAnimateScale>();
        }
    }
    /// <summary>
    /// For spirit lines both sprite slots get the same texture, so the character frame does not
    /// change; boss lines load two frames. States not listed in the switch leave sprite, text and
    /// button handler as they were.
    /// </summary>
    public void PlayMent(eFlowState e) {
        m_State = e;
        Scene.m_SoundEffectObj1.PlayClick();
        NSprite Char = (NSprite)NTool.GetChildComponent(gameObject, "Bg/Char");
        NLabel Ment = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Ment");
        GameObject NextBtn = NTool.GetChildGameObject(gameObject, "NextBtn");
        int themeNo = Scene.m_StageWnd.m_ThemeNo;
        switch (e) {
            case eFlowState.SpiritMent:
                Char.m_Sprites[0] = NTool.LoadTexture2D("Img/Spirit_03");
                Char.m_Sprites[1] = NTool.LoadTexture2D("Img/Spirit_03");
                NTool.SetLabelStyle(Ment, Locale.TextData(140));
                NextBtn.GetComponent<NButton>().SetNotify(gameObject, "OnClickCloseBtn");
                break;
            case eFlowState.MissionMent:
                Char.m_Sprites[0] = NTool.LoadTexture2D("Img/Spirit_01");
                Char.m_Sprites[1] = NTool.LoadTexture2D("Img/Spirit_01");
                NTool.SetLabelStyle(Ment, Locale.TextData(141));
                NextBtn.GetComponent<NButton>().SetNotify(gameObject, "OnClickCloseBtn");
                break;
            case eFlowState.BossMent:
                Char.m_Sprites[0] = NTool.LoadTexture2D("Img/Spirit_01");
                Char.m_Sprites[1] = NTool.LoadTexture2D("Img/Spirit_01");
                // Each theme owns a block of ten text ids. For themeNo 3 the boss line is 150 + 2
                // * 10 = 170, OnClickBossMentNextBtn follows with 171 and 172, and the clear and
                // fail dialogs use 173 and 174.
                NTool.SetLabelStyle(Ment, Locale.TextData(150 + (themeNo - 1) * 10));
                NextBtn.GetComponent<NButton>().SetNotify(gameObject, "OnClickBossMentNextBtn");
                break;
            case eFlowState.BossClearMent:
                // D2 pads the theme to two digits, so themeNo 3 loads "Img/Boss/03Boss_Faint01"
                // and its 02 frame.
                Char.m_Sprites[0] = NTool.LoadTexture2D(string.Format("Img/Boss/{0:D2}Boss_Faint01", themeNo));
                Char.m_Sprites[1] = NTool.LoadTexture2D(string.Format("Img/Boss/{0:D2}Boss_Faint02", themeNo));
                NTool.SetLabelStyle(Ment, Locale.TextData(153 + (themeNo - 1) * 10));
                NextBtn.GetComponent<NButton>().SetNotify(gameObject, "OnClickCloseBtn");
                break;
            case eFlowState.BossFailMent:
                Char.m_Sprites[0] = NTool.LoadTexture2D("Img/Spirit_02");
                Char.m_Sprites[1] = NTool.LoadTexture2D("Img/Spirit_02");
                NTool.SetLabelStyle(Ment, Locale.TextData(154 + (themeNo - 1) * 10));
                NextBtn.GetComponent<NButton>().SetNotify(gameObject, "OnClickCloseBtn");
                break;
        }
    }
    /// <summary>
    /// Runs when the entry slide finishes, so the next button is shown and the character and button
    /// animations start only after the dialog is in place.
    /// </summary>
    public void OnAnimateSlideEnd() {
        NButton button = (NButton)NTool.GetChildComponent(gameObject, "NextBtn");
        if (button != null) {
            button.show = true;
        }
        NSprite sprite = (NSprite)NTool.GetChildComponent(gameObject, "Bg/Char");
        if (sprite != null) {
            sprite.Play();
        }
        if (m_AnimateScale != null) {
            m_AnimateScale.Play();
        }

    }
    /// <summary>
    /// Unity applies Destroy after the current frame, so the message below is still sent. Only a
    /// closed boss clear dialog passes control on to the stage screen.
    /// </summary>
    public void OnAnimateShowEnd() {
        Destroy(gameObject);
        if (m_State == eFlowState.BossClearMent) {
            NTool.SendMessage("UIStage", "OnClickNextBtn");
        }
    }
    public void OnClickBossMentNextBtn() {
        Scene.m_SoundEffectObj1.PlayClick();
        NLabel Ment = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Ment");
        NSprite Char = (NSprite)NTool.GetChildComponent(gameObject, "Bg/Char");
        int themeNo = Scene.m_StageWnd.m_ThemeNo;
        m_Step++;
        // The first click swaps to the laughing boss frames with line +1, and the second shows
        // line +2 with the frames unchanged.
        if (m_Step == 1) {
            Char.m_Sprites[0] = NTool.LoadTexture2D(string.Format("Img/Boss/{0:D2}Boss_Laugh01", themeNo));
            Char.m_Sprites[1] = NTool.LoadTexture2D(string.Format("Img/Boss/{0:D2}Boss_Laugh02", themeNo));
            NTool.SetLabelStyle(Ment, Locale.TextData(151 + (themeNo - 1) * 10));
        } else if (m_Step == 2) {
            NTool.SetLabelStyle(Ment, Locale.TextData(152 + (themeNo - 1) * 10));
        } else {
            // This is the same slide-out as OnClickCloseBtn, with x running from 0 to 640 and no
            // delay. The notify target must change before Play so the end of this slide reaches
            // OnAnimateShowEnd rather than OnAnimateSlideEnd.
            m_AnimatePosition.m_From.x = 0f;
            m_AnimatePosition.m_To.x = 640f;
            m_AnimatePosition.m_Delay = 0f;
            m_AnimatePosition.SetNotify(gameObject, "OnAnimateShowEnd");
            m_AnimatePosition.Play();
            m_Step = 0;
        }
    }
    public void OnClickCloseBtn() {
        Scene.m_SoundEffectObj1.PlayClick();

        m_AnimatePosition.m_From.x = 0f;
        m_AnimatePosition.m_To.x = 640f;
        m_AnimatePosition.m_Delay = 0f;
        m_AnimatePosition.SetNotify(gameObject, "OnAnimateShowEnd");
        m_AnimatePosition.Play();
    }
};

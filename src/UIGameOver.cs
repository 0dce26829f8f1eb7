/*
 * Runs the stage game-over window, which counts up the gold and keys gained and offers a weapon
 * upgrade. InitData fills the weapon panel and starts a slide, whose end triggers the gold count
 * and then the key count. After that the Done button is enabled, the gains are credited and the
 * play data is saved. An upgrade charges gold through PlayerInfo, fills a progress bar on a
 * repeating invoke, then raises the attack point and plays an effect. The effect's end refreshes
 * the gold label and the affordability blink.
 */
using UnityEngine;
using NBase;

public class UIGameOver : MonoBehaviour
{
    private NAnimateScale m_AnimateScale;
    private NButton m_DoneBtn;
    /// <summary>
    /// Starts true, so the first blink tick shows the highlighted background.
    /// </summary>
    private bool    m_Toggle = true;
    /// <summary>
    /// True from a successful upgrade click until the bar completes; while it is set, Done and
    /// Upgrade are ignored.
    /// </summary>
    private bool    m_isPause;
    private GameObject m_TopMenu;
    
    void Awake()
    {   
        Scene.RequestBanner(true);
    }
    
    public void InitData()
    {
        m_DoneBtn = (NButton)NTool.GetChildComponent(gameObject, "DoneBtn");
        m_DoneBtn.enable=false;
        m_AnimateScale = gameObject.GetComponent<NAnimateScale>();
        m_AnimateScale.SetNotify(gameObject, "OnAnimateSlideEnd");
        m_AnimateScale.Play();
        
        WeaponData WData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint);
        NPanel AttackPoint = (NPanel)NTool.GetChildComponent(gameObject, "Bg/Weapon/AttackPoint");
        AttackPoint.normalBackground = NTool.LoadTexture2D("Img/"+WData.sWeaponIcon);
        
        NLabel WeaponPoint = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Weapon/AttackPoint/Val");
        WeaponPoint.text = string.Format("{0}", PlayerInfo.m_AttackPoint);
        
        NLabel UpgradeGold = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Weapon/UpgradeBtn/Val");
        // At the maximum attack point the cost label shows localized text instead of a number.
        if (WeaponInfo.isMaxAttackPoint()==false) 
        {
           UpgradeGold.text = NTool.DecimalFormat(WData.iUpgradeNeedGold);
        }
        else 
        {
           NTool.SetLabelStyle(UpgradeGold, Locale.TextData(61));                        
        }
        
        
        CheckAlarmUpgradeWeapon();
        
        
        NLabel desc = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Text1");
        NTool.SetLabelStyle(desc, Locale.TextData(100));
        
        desc = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Text2");
        NTool.SetLabelStyle(desc, Locale.TextData(101));

    }

    void CheckAlarmUpgradeWeapon()
    {
        // Any running blink is cancelled first, so repeated checks never stack two repeating
        // invokes of the same method.
        CancelInvoke("DoAlarmWeaponUpgrade");
        NPanel WeaponBg = (NPanel)NTool.GetChildComponent(gameObject, "Bg/Weapon");
        if (WeaponInfo.isMaxAttackPoint())
        {
            WeaponBg.normalBackground = NTool.LoadTexture2D("Img/Theme_WeaponBG");
        }
        else
        {
           WeaponData WData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint);
           // Blinks only when the player's gold covers the current level's upgrade cost,
           // alternating backgrounds every 0.5 s from time 0. Otherwise the plain background is
           // set.
           if (WData.iUpgradeNeedGold<=PlayerInfo.m_Golds) 
           {
              InvokeRepeating("DoAlarmWeaponUpgrade", 0f, 0.5f);
           }
           else 
           {
              WeaponBg.normalBackground = NTool.LoadTexture2D("Img/Theme_WeaponBG");
              CancelInvoke("DoAlarmWeaponUpgrade");
           }
        }     
    }

    void DoAlarmWeaponUpgrade()
    {
       NPanel WeaponBg = (NPanel)NTool.GetChildComponent(gameObject, "Bg/Weapon");
       if( m_Toggle==true )
       {
           WeaponBg.normalBackground = NTool.LoadTexture2D("Img/Theme_WeaponBG2");
       }
       else
       {
           WeaponBg.normalBackground = NTool.LoadTexture2D("Img/Theme_WeaponBG");
        }
       m_Toggle = !m_Toggle;
    }
    
    public void OnAnimateSlideEnd()
    {
        m_TopMenu = Scene.ShowTopMenu();
        NAnimateLabel gainGold = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/GainGold");
        m_TopMenu.GetComponent<UITopMenu>().AddGolds(PlayerInfo.m_GainGolds);
        gainGold.AddValue(PlayerInfo.m_GainGolds);
        gainGold.SetNotify(gameObject, "OnAnimateShowGoldEnd");
    }

    public void OnAnimateShowGoldEnd()
    {
        NAnimateLabel gainKey = (NAnimateLabel)NTool.GetChildComponent(gameObject, "Bg/GainKey");
        m_TopMenu.GetComponent<UITopMenu>().AddKeys(PlayerInfo.m_GainKeys);
        gainKey.AddValue(PlayerInfo.m_GainKeys);
        gainKey.SetNotify(gameObject, "OnAnimateShowKeyEnd");
    }
    
    public void OnAnimateShowKeyEnd()
    {
        m_DoneBtn.enable=true;
        
        // Gains enter the player's totals only here. That is why the upgrade failure path calls
        // this method while Done is still disabled.
        PlayerInfo.m_Golds += PlayerInfo.m_GainGolds;
        PlayerInfo.m_Keys  += PlayerInfo.m_GainKeys;       
        
        Scene.m_PlayWnd.OnSavePlayingData(false);
    }

    public void OnClickDoneBtn()
    {
        // Ignored while the upgrade bar runs, so the window cannot close in the middle of an
        // upgrade.
        if( m_isPause==true ) { return; }
        CancelInvoke ("HideAlert");
        Scene.m_SoundEffectObj1.PlayClick();
        
        Destroy(gameObject);
        Scene.HideTopMenu();
		Scene.HideBanner();
        Scene.m_PlayWnd.OnChangeScene();
    }
    
    public void OnClickUpgradeBtn()
    {
        // Ignored while the upgrade bar runs, so the gold is taken once per level.
        if( m_isPause==true ) { return; }
        Scene.m_SoundEffectObj1.PlayClick();
        
        // No data for the next level means the weapon is at its top level, so the click does
        // nothing more.
        WeaponData NextWeaponData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint+1);
        if (NextWeaponData==null) 
        {
            return;
        }
        WeaponData WData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint);
        // On failure the window closes and the flow goes to the gold shop, with the gains credited
        // first if the counts have not ended.
        if( PlayerInfo.UpgradeWeapon(WData.iUpgradeNeedGold) )
        {
           m_isPause = true;
           GameObject btn = NTool.GetChildGameObject(gameObject, "Bg/Weapon/UpgradeBtn");
           NAnimateScale anim = btn.GetComponent<NAnimateScale>();
           anim.Play();
           
           // The bar starts after 0.1 s and gains 1 every 0.05 s; with a max of 20 it fills in
           // about 1.1 s.
           InvokeRepeating ("DoWeaponUpgradeProgressBar" , 0.1f , 0.05f);
        }
        else
        {
           if( m_DoneBtn.enable==false ) { OnAnimateShowKeyEnd(); }
           Destroy(gameObject);
           Scene.HideTopMenu ();
           Scene.HideBanner();
           Scene.m_Flow = eFlowState.ShopGold;
           Scene.m_PlayWnd.OnChangeScene();
        }
    }
    
    public void HideAlert()
    {
        NPanel alert = (NPanel)NTool.GetChildComponent(m_TopMenu, "Popup");
        alert.show=false;
    }

    public void DoWeaponUpgradeProgressBar()
    {
        NProgressBar upgradeBar = (NProgressBar)NTool.GetChildComponent(gameObject, "Bg/Weapon/UpgradeBtn/Bar");
        float curPoint = upgradeBar.fillRate;
        
        // Runs on every tick until fillRate reaches max. The upgrade itself is applied only on the
        // tick that completes the bar.
        if(curPoint >= upgradeBar.max)
        {
           CancelInvoke("DoWeaponUpgradeProgressBar");
           WeaponData NextWeaponData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint+1);
           
           if (NextWeaponData==null)
           {
               return;
           }
           // The level is raised only once the bar is full. NextWeaponData then describes the new
           // current level, so its icon and cost fill the panel.
           PlayerInfo.m_AttackPoint++;
           
           NPanel AttackPoint = (NPanel)NTool.GetChildComponent(gameObject, "Bg/Weapon/AttackPoint");
           AttackPoint.normalBackground = NTool.LoadTexture2D("Img/"+NextWeaponData.sWeaponIcon);
        
           NLabel WeaponPoint = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Weapon/AttackPoint/Val");
           WeaponPoint.text = string.Format("{0}", PlayerInfo.m_AttackPoint);
          
           NLabel UpgradeGold = (NLabel)NTool.GetChildComponent(gameObject, "Bg/Weapon/UpgradeBtn/Val");
           if (WeaponInfo.isMaxAttackPoint()==false) 
           {
               UpgradeGold.text = NTool.DecimalFormat(NextWeaponData.iUpgradeNeedGold);
           }
           else 
           {
               NTool.SetLabelStyle(UpgradeGold, Locale.TextData(61));
                        
           }           
           
           NSprite effect = (NSprite)NTool.GetChildComponent(gameObject, "Bg/Weapon/AttackPoint/Effect");
           effect.SetNotify(gameObject, "OnAnimateEndWeaponUpgradeEffect");
           effect.show = true;
           effect.drawIndex = 0;
           effect.Play();           
           // Emptying the bar and clearing m_isPause let the buttons work again for another
           // upgrade.
           upgradeBar.fillRate   = 0.0f;
           m_isPause = false;
        }
        else
        {
            upgradeBar.fillRate = curPoint + 1;
        }
    }
    
    public void OnAnimateEndWeaponUpgradeEffect()
    {
        NSprite effect = (NSprite)NTool.GetChildComponent(gameObject, "Bg/Weapon/AttackPoint/Effect");
        effect.show = false;
        
       // Gold was spent on the upgrade, so the top menu's gold label is reloaded from the player's
       // total and the blink is checked again against the new level's cost.
       GameObject topMenu = GameObject.Find ("UITopMenu");
       NLabel lblGold = (NLabel)NTool.GetChildComponent(topMenu, "Bar_Gold/Value");
       lblGold.text = NTool.DecimalFormat(PlayerInfo.m_Golds);    
       CheckAlarmUpgradeWeapon ();

    }
}

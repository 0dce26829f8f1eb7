/*
 * Drives the stage-select screen: the stamina, key and gold bars, the weapon upgrade panel, nine
 * stage buttons plus a boss slot for the current theme, and the popups that start a stage.
 * InitData must run first, because it caches the timer, page number and door objects, then draws
 * everything through UpdateStage and UpdateNavi. m_ThemeNo is the shared state: the prev and next
 * buttons change it and redraw. Most clicks are blocked by isShowPopup while a start popup is open
 * or a weapon upgrade is running. Starting a game plays a short cost effect, waits one second,
 * destroys this screen, swaps the background to m_PlayBg and hands control to Scene.
 */
using UnityEngine;
using System.Collections;

public class UIStage : MonoBehaviour {
		
	/// <summary>
	/// Public default of 1, but InitData overwrites it from the player's current stage. The prev
	/// and next buttons only move it within 1 to 7.
	/// </summary>
	public  int		  m_ThemeNo 			= 1;
	
	/// <summary>
	/// Set only in InitData, so calling UpdateNavi before InitData dereferences null.
	/// </summary>
	private Number    m_NaviObj;
	/// <summary>
	/// Looked up lazily on the first isShowPopup call and cached after that, together with
	/// m_PopupStage.
	/// </summary>
	private NPanel    m_PopupBoss;
	private NPanel    m_PopupStage;
	/// <summary>
	/// -1 means nothing is selected. OnClickStage and OnClickBossStage set it, the close buttons
	/// reset it, and the start buttons and coroutines read it to choose the map and to set
	/// PlayerInfo.m_StageNo.
	/// </summary>
	private int		  m_SelectStageNo 		= -1;	
	/// <summary>
	/// Non-null only while a boss character is spawned, that is when all three missions are met and
	/// the boss is not cleared. DoKeyEventHandler hit-tests it for taps.
	/// </summary>
	private NSpriteAnimator	m_BossSprite 	= null;
	/// <summary>
	/// True while the weapon upgrade progress bar is filling, so isShowPopup blocks other clicks
	/// until the upgrade finishes.
	/// </summary>
	private bool 	  m_isPause		 		= false;
	private NTimer	  m_Timer				= null;	
	/// <summary>
	/// Chosen by DrawBoss from the boss state and applied to the "Bg" object only when a game
	/// actually starts.
	/// </summary>
	private string 	  m_PlayBg;
	private NPanel    m_LockOrClearObj = null;
	
	public void InitData()
	{
		m_Timer = (NTimer)NTool.GetChildComponent(gameObject, "Bar_Stamina/Timer");
		// When stamina is below max, the timer counts down the time to the next stamina point and
		// calls OnStaminaTimer when it runs out. When stamina is full, the timer is hidden and
		// parked at a full Env.UnitStaminaTime period.
		if(Util.isMaxStamina() == false)
		{
			m_Timer.show = true;
			int iRemainTime = Util.NextStaminaAddRemainTime();
			m_Timer.StartTimer(iRemainTime, OnStaminaTimer);
		}
		else
		{
			m_Timer.show = false;
			m_Timer.PauseTimer();
			m_Timer.ResetTime(Env.UnitStaminaTime);
		}
		
		NLabel Stamina = (NLabel)NTool.GetChildComponent(gameObject, "Bar_Stamina/Value");
		Stamina.text = string.Format("{0}/{1}", PlayerInfo.m_Stamina, PlayerInfo.m_MaxStaminaCount);
		NLabel Key = (NLabel)NTool.GetChildComponent(gameObject, "Bar_Key/Value");
		Key.text = NTool.DecimalFormat(PlayerInfo.m_Keys);
		NLabel Gold = (NLabel)NTool.GetChildComponent(gameObject, "Bar_Gold/Value");
		Gold.text = NTool.DecimalFormat(PlayerInfo.m_Golds);
		
		// Data for the current attack point supplies both the icon and the gold cost of the next
		// upgrade.
		WeaponData weaponData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint);
		NPanel WeaponAttackPoint = (NPanel)NTool.GetChildComponent(gameObject, "Weapon/AttackPoint");
		WeaponAttackPoint.normalBackground = NTool.LoadTexture2D(string.Format("Img/{0}", weaponData.sWeaponIcon));
		NLabel WeaponPoint = (NLabel)NTool.GetChildComponent(gameObject, "Weapon/AttackPoint/Val");
		WeaponPoint.text = string.Format("{0}", PlayerInfo.m_AttackPoint);
		
		NLabel WeaponUpgradeVal = (NLabel)NTool.GetChildComponent(gameObject, "Weapon/UpgradeBtn/Val");		
		// At the maximum attack point there is no further cost, so the label shows localized text
		// 61 instead.
		if(WeaponInfo.isMaxAttackPoint() == false)
		{
			WeaponUpgradeVal.text = NTool.DecimalFormat(weaponData.iUpgradeNeedGold);
		}
		else
		{
			NTool.SetLabelStyle(WeaponUpgradeVal, Locale.TextData(61));
		}
		
		// Starts or stops the blinking upgrade hint, depending on the current gold.
		CheckAlarmUpgradeWeapon();		
		
		//미션
		NLabel MissionDesc = (NLabel)NTool.GetChildComponent(gameObject, "Stage/Mission/Desc");
		NTool.SetLabelStyle(MissionDesc, Locale.TextData(60));

		// The theme comes from the current stage number, not the highest one reached, so the
		// screen opens on the theme last played.
		m_ThemeNo = Util.ComputeThemeNo(PlayerInfo.m_StageNo);
		Util.Log("MaxStageNo = {0}, Theme No = {1}", PlayerInfo.m_MaxStageNo, m_ThemeNo);
		
		m_NaviObj = (Number)NTool.GetChildComponent(gameObject, "Navi/Page");
		m_LockOrClearObj = (NPanel)NTool.GetChildComponent(gameObject, "Stage/LockOrClear");

		// Both calls read the m_ThemeNo set above. DrawStage can itself open the boss dialog the
		// first time a theme is shown.
		UpdateStage();
		UpdateNavi();
		
		// Scene.m_Flow is a one-shot request left by the previous screen. ShopGold opens the shop
		// through OnClickAddKeyBtn, which still goes through isShowPopup and plays a click. Any
		// other non-None value opens a dialog. The flow is then cleared so a later InitData does
		// not repeat it.
		if(Scene.m_Flow == eFlowState.ShopGold)
		{
			OnClickAddKeyBtn();
		}
		else if(Scene.m_Flow != eFlowState.None)
		{			
			Scene.OnCreate_UIMentDlg(Scene.m_Flow);
		}
		
		Scene.m_Flow = eFlowState.None;
	}
	
	private void CheckAlarmUpgradeWeapon()
	{
		// Cancelling first keeps repeated calls from stacking several InvokeRepeating blinks.
		CancelInvoke("DoAlarmWeaponUpgrade");
		NPanel Weapon = (NPanel)NTool.GetChildComponent(gameObject, "Weapon");
		
		if(WeaponInfo.isMaxAttackPoint())
		{
			Weapon.normalBackground = NTool.LoadTexture2D("Img/Theme_WeaponBG");
			return;
		}

		WeaponData weaponData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint);
		// Uses <=, so exact funds count. For example, a cost of 500 with 500 gold starts the
		// blink.
		if(weaponData.iUpgradeNeedGold <= PlayerInfo.m_Golds)
		{
			// Starts immediately and repeats every 0.5 s. With DoAlarmWeaponUpgrade swapping
			// textures on each call, one full blink cycle takes one second.
			InvokeRepeating("DoAlarmWeaponUpgrade", 0, 0.5f);
		}
		else
		{
			Weapon.normalBackground = NTool.LoadTexture2D("Img/Theme_WeaponBG");
			CancelInvoke("DoAlarmWeaponUpgrade");
		}
	}
	
	/// <summary>
	/// Flipped on every blink tick, so the textures alternate between BG2 and BG.
	/// </summary>
	private bool m_Toggle = true;
	private void DoAlarmWeaponUpgrade()
	{
		NPanel Weapon = (NPanel)NTool.GetChildComponent(gameObject, "Weapon");
		if(m_Toggle)
		{
			Weapon.normalBackground = NTool.LoadTexture2D("Img/Theme_WeaponBG2");
		}
		else
		{
			Weapon.normalBackground = NTool.LoadTexture2D("Img/Theme_WeaponBG");
		}
		m_Toggle = !m_Toggle;
	}
	
	private void OnStaminaTimer()
	{
		// Passes a full unit period, so after each stamina point the countdown restarts from the
		// full duration.
		UpdateStamina(Env.UnitStaminaTime);
	}
	
	/// <summary>
	/// Refreshes the stamina label from PlayerInfo and restarts the countdown with iSec while
	/// stamina is below max. At max, it hides and parks the timer the same way InitData does.
	/// </summary>
	public void UpdateStamina(int iSec)
	{
		NLabel Stamina = (NLabel)NTool.GetChildComponent(gameObject, "Bar_Stamina/Value");
		Stamina.text = string.Format("{0}/{1}", PlayerInfo.m_Stamina, PlayerInfo.m_MaxStaminaCount);

		if(Util.isMaxStamina() == false)
		{
			m_Timer.show = true;
			m_Timer.Restart(iSec);
		}
		else
		{
			m_Timer.show = false;
			m_Timer.PauseTimer();
			m_Timer.ResetTime(Env.UnitStaminaTime);
		}
	}
	
	public void UpdateGold()
	{
		NLabel Gold = (NLabel)NTool.GetChildComponent(gameObject, "Bar_Gold/Value");
		Gold.text = NTool.DecimalFormat(PlayerInfo.m_Golds);
	}
	
	public void UpdateKey()
	{
		NLabel Key = (NLabel)NTool.GetChildComponent(gameObject, "Bar_Key/Value");
		Key.text = NTool.DecimalFormat(PlayerInfo.m_Keys);
	}
	
	/// <summary>
	/// Returns true when either start popup is visible or a weapon upgrade is running. The start
	/// and close buttons inside the popups skip this check, since they must work while a popup is
	/// open.
	/// </summary>
	private bool isShowPopup()
	{
		if(m_PopupStage == null)
		{
			m_PopupStage = (NPanel)NTool.GetChildComponent(gameObject, "StartStage");	
		}

		if(m_PopupBoss == null)
		{
			m_PopupBoss	= (NPanel)NTool.GetChildComponent(gameObject, "StartBoss");
		}
		
		if(m_PopupStage.show == true)
		{
			return true;
		}
		
		if(m_PopupBoss.show == true)
		{
			return true;
		}
		
		if(m_isPause == true)
		{
			return true;
		}		

		return false;
	}
	
	/// <summary>
	/// Called by name through InvokeRepeating in DrawBoss, so renaming it silently stops the
	/// effect.
	/// </summary>
	public void DoBossSleepEffect()
	{
		StartCoroutine(CreateBossSleepEffect());
	}
	
	/// <summary>
	/// Spawns three sleep objects 0.4 s apart at the fixed position (224, 200) under "Stage",
	/// playing the animation on each. DrawBoss removes them with DestroyAllSleepObj.
	/// </summary>
	public IEnumerator CreateBossSleepEffect()
	{
		GameObject StageObj = NTool.GetChildGameObject(gameObject, "Stage");
		
		for(int i=0;i<3;++i)
		{
			GameObject Obj = Scene.m_ObjectManager.GetSleepObj();
			Rect tPos = Obj.GetComponent<NPanel>().position;
			tPos.x = 224;
			tPos.y = 200;
			Obj.GetComponent<NPanel>().position = tPos;
			Obj.transform.parent = StageObj.transform;
			Obj.GetComponentInParent<BossSleepEffectAni>().Play();		
			yield return new WaitForSeconds(0.4f);
		}
	}
	
	void Update() 
	{
		// Polls touch input every frame for the boss sprite and the door, which are hit-tested by
		// hand rather than wired as buttons.
		DoKeyEventHandler();
	}
	
	public void UpdateNavi()
	{
		m_NaviObj.SetValue(m_ThemeNo);
		
		NButton PrevBtn = (NButton)NTool.GetChildComponent(gameObject, "Navi/PrevBtn");
		NButton NextBtn = (NButton)NTool.GetChildComponent(gameObject, "Navi/NextBtn");

		// The left arrow is dimmed only on the first theme.
		if(m_ThemeNo == 1)
		{
			PrevBtn.normalBackground = NTool.LoadTexture2D("Img/Stage_LeftBtn_Off");
		}
		else
		{
			PrevBtn.normalBackground = NTool.LoadTexture2D("Img/Stage_LeftBtn_On");
		}
		
		int iBossStageNo = Util.ComputeBossStageNo(m_ThemeNo);
		// The right arrow is dimmed on theme 7 or while this theme's boss is uncleared. For
		// example, theme 3 with its boss cleared shows it lit. OnClickNextBtn applies the same
		// boss test, but on theme 7 it opens the congratulation screen.
		if(m_ThemeNo == 7 || ScoreInfo.isClearStage(iBossStageNo) == false)
		{
			NextBtn.normalBackground = NTool.LoadTexture2D("Img/Stage_RightBtn_Off");
		}
		else
		{
			NextBtn.normalBackground = NTool.LoadTexture2D("Img/Stage_RightBtn_On");
		}
	}
	
	private void DrawStage()
	{
		// Slots 1 to 9 are the regular stages. Slot 10, the boss, is drawn by DrawBoss.
		for(int i=1;i<10;++i)
		{
			int iStageNo = Util.ComputeStageNo(m_ThemeNo, i);
			
			ScoreData scoreData = ScoreInfo.GetData(iStageNo);
			
			// Only slot 1 carries the boss-dialog flag. Setting m_isBossPopup to 1 makes the
			// BossMent dialog appear once per theme, not on every redraw.
			if(i == 1)
			{
				if(scoreData.isBossPopup() == false)
				{
					scoreData.m_isBossPopup = 1;
					Scene.OnCreate_UIMentDlg(eFlowState.BossMent);				
				}
			}
			
			// The slot objects are named "1" to "9". OnClickStage parses the name back into a slot
			// number, so the names must stay numeric.
			GameObject StageObj = NTool.GetChildGameObject(gameObject, string.Format("Stage/{0}", i));
			GameObject Select = NTool.GetChildGameObject(StageObj, "Select");
			// Any old cursor is removed on every redraw, so after a theme change only the next
			// playable stage keeps one.
			if(Select != null)
			{
				Object.Destroy(Select);
			}						
			Select = null;
			
			// There are three looks: cleared stages, the single next playable stage at
			// m_MaxStageNo + 1, and locked stages. For example, with m_MaxStageNo 12, stage 13
			// gets the cursor and the pulsing scale.
			if(scoreData.isClearStage())
			{
				StageObj.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Theme_StageBtn_On01");
				StageObj.GetComponent<NAnimateScale>().Stop();
			}
			else if(iStageNo == (PlayerInfo.m_MaxStageNo + 1))
			{
				StageObj.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Theme_StageBtn_On02");				
				
				Select = (GameObject)Object.Instantiate(GameResources.m_SelectCursorIconObj);
				Select.transform.parent = StageObj.transform;
				Select.name = "Select";
				Select.transform.GetComponent<NAnimatePosition>().Play();
				StageObj.GetComponent<NAnimateScale>().Play();
			}
			else
			{
				StageObj.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D("Img/Theme_StageBtn_Off");
				StageObj.GetComponent<NAnimateScale>().Stop();
			}
			
			Number NoTheme = (Number)NTool.GetChildComponent(StageObj, "Name/D1");
			NoTheme.SetValue(m_ThemeNo);
			
			Number NoStage = (Number)NTool.GetChildComponent(StageObj, "Name/D2");
			NoStage.SetValue(i);
			
			int NoStar = ScoreInfo.GetStars(iStageNo);
			NPanel StageStars = (NPanel)NTool.GetChildComponent(StageObj, "Stars");
			// A star count n loads Theme_Stage_KeyBG0n. Zero stars clears the texture.
			if(NoStar > 0)
			{
				StageStars.normalBackground = NTool.LoadTexture2D(string.Format("Img/Theme_Stage_KeyBG0{0}", NoStar));
			}
			else
			{
				StageStars.normalBackground = null;
			}
		}
	}
	
	private void DrawBoss()
	{
		// The boss slot has three states: cleared (open door and retry button), all missions met
		// (boss spawned and challenge button shown), and locked (closed door with a repeating
		// sleep effect). Each state also sets m_PlayBg and the menu background to match.
		GameObject LockOrClearObj  = NTool.GetChildGameObject(gameObject, "Stage/LockOrClear");
		GameObject RetryBtn        = NTool.GetChildGameObject(gameObject, "Stage/LockOrClear/RetryBtn");
		GameObject BossNo          = NTool.GetChildGameObject(gameObject, "Stage/BossNo");
		NPanel MissionObj = (NPanel)NTool.GetChildComponent(gameObject, "Stage/Mission");
		Number NoTheme = (Number)NTool.GetChildComponent(BossNo, "D1");
		NoTheme.SetValue(m_ThemeNo);
		Number NoStage = (Number)NTool.GetChildComponent(BossNo, "D2");
		// The boss is always shown as stage 10 of the theme.
		NoStage.SetValue(10);
		
		int iBossNo = Util.ComputeBossStageNo(m_ThemeNo);
		ScoreData scoreData = ScoreInfo.GetData(iBossNo);
		if(scoreData.isClearStage())
		{
			//클리어된 BOSS스테이지
			GameObject BgObj = GameObject.Find("Bg");
			BgObj.renderer.material.mainTexture = NTool.LoadTexture3D("Img/Theme_BG");
			m_PlayBg = "Img/Play_BG";
			
			// Stops any sleep-effect coroutine still spawning, cancels the repeating trigger and
			// destroys the sleep objects already spawned, so none remain over the cleared door.
			StopAllCoroutines();
			CancelInvoke("DoBossSleepEffect");
			Scene.m_ObjectManager.DestroyAllSleepObj();
			
			if(MissionObj != null)
			{
				MissionObj.show = false;
			}
			
			GameObject BossChar = NTool.GetChildGameObject(gameObject, "Stage/BossArea/Char");
			if(BossChar != null)
			{
				Object.Destroy(BossChar);
			}			
			// Cleared so that DoKeyEventHandler no longer hit-tests a destroyed character.
			m_BossSprite = null;			

			LockOrClearObj.GetComponent<NPanel>().normalBackground = NTool.LoadTexture2D("Img/Theme_Door_Clear");			
			LockOrClearObj.GetComponent<NPanel>().show = true;
			
			RetryBtn.GetComponent<NButton>().normalBackground = NTool.LoadTexture2D(string.Format("Img/Btn_{0:D2}Boss_Retry", m_ThemeNo));			
			RetryBtn.GetComponent<NButton>().show 			= true;
		}
		else
		{		
			//Mission
			if(MissionObj != null)
			{
				MissionObj.show = true;
			}
			
			LockOrClearObj.GetComponent<NPanel>().normalBackground = NTool.LoadTexture2D("Img/Theme_Door_Lock");
			RetryBtn.GetComponent<NButton>().show = false;
			
			bool bPopup = false;
			int iMissionClear = 0;
			// Checks missions 0 to 2, shown in children "1" to "3". A mission that is met and
			// whose popup flag is still 0 sets bPopup and marks the flag, so its dialog appears
			// only once.
			for(int i=0;i<3;++i)
			{
				GameObject oMissionObj = NTool.GetChildGameObject(gameObject, string.Format("Stage/Mission/{0}", i+1));
				bool bOn = MissionInfo.CheckMission(iBossNo, i);
				if(bOn && scoreData.m_isMissionPopup[i] == 0)
				{
					bPopup = true;
					scoreData.m_isMissionPopup[i] = 1;
				}
				MissionInfo.GetMissionText(iBossNo, i, oMissionObj.GetComponent<NLabel>());
				NPanel MissionOn = (NPanel)NTool.GetChildComponent(oMissionObj, "On");
				MissionOn.show = bOn;
				if(bOn)
				{
					iMissionClear++;			
				}
			}
			
			NButton ChallengeBtn = (NButton)NTool.GetChildComponent(gameObject, "Stage/Mission/ChallengeBtn");
			if(ChallengeBtn != null)
			{
				// The challenge state needs all three missions to be met.
				if(iMissionClear >= 3)
				{
					//도전 버튼 노출
					GameObject BgObj = GameObject.Find("Bg");
					BgObj.renderer.material.mainTexture = NTool.LoadTexture3D("Img/Theme_BG2");
					m_PlayBg = "Img/Play_BG2";
					
					// Clears the sleep effect from the locked state before the boss character is
					// spawned in its place.
					StopAllCoroutines();
					CancelInvoke("DoBossSleepEffect");
					Scene.m_ObjectManager.DestroyAllSleepObj();
					
					LockOrClearObj.GetComponent<NPanel>().show 	= false;
					
					GameObject BossArea = NTool.GetChildGameObject(gameObject, "Stage/BossArea");
					// Any existing character is destroyed first, so a redraw never leaves two
					// bosses under BossArea.
					GameObject BossChar = NTool.GetChildGameObject(gameObject, "Stage/BossArea/Char");
					if(BossChar != null)
					{
						Object.Destroy(BossChar);
					}
					
					// The prefab name is the theme number padded to two digits. For example, theme
					// 3 gives Prefab/Char/Boss03.
					string sBossChar = string.Format("Prefab/Char/Boss{0:D2}", m_ThemeNo);
					BossChar = (GameObject)Object.Instantiate(Resources.Load(sBossChar));
					BossChar.name = "Char";
					BossChar.transform.parent = BossArea.transform;			
					BossChar.transform.localPosition = Vector3.zero;
					BossChar.transform.localScale    = new Vector3(1, 1, 1);
					BossChar.transform.localRotation = Quaternion.Euler(0, 0, 0);
					// Storing the sprite here is what lets taps on the boss reach
					// OnClickBossStage.
					m_BossSprite = BossChar.GetComponent<NSpriteAnimator>();
					Rect tPos = m_BossSprite.position;
					tPos.y = -94;
					m_BossSprite.position = tPos;
					m_BossSprite.scale = 1.0f;
					m_BossSprite.show = true;

					ChallengeBtn.show = true;
				}
				else
				{
					GameObject BgObj = GameObject.Find("Bg");
					BgObj.renderer.material.mainTexture = NTool.LoadTexture3D("Img/Theme_BG1");
					m_PlayBg = "Img/Play_BG1";
					
					LockOrClearObj.GetComponent<NPanel>().show 	= true;
					GameObject BossChar = NTool.GetChildGameObject(gameObject, "Stage/BossArea/Char");
					if(BossChar != null)
					{
						Object.Destroy(BossChar);
					}
					
					m_BossSprite = null;
					
					ChallengeBtn.show = false;
					
					// Fires the first sleep effect after 2 s, then repeats every 4 s until a later
					// redraw cancels it.
					InvokeRepeating("DoBossSleepEffect", 2, 4);
				}
			}
			
			//미션 팝업 노출
			if(bPopup == true)
			{
				// A newly met mission opens SpiritMent only while fewer than three missions are
				// met and the theme is below 7. Meeting all three opens MissionMent instead.
				if(iMissionClear < 3)
				{
					if(m_ThemeNo < 7)
					{
						Scene.OnCreate_UIMentDlg(eFlowState.SpiritMent);
					}
				}
				else
				{					
					Scene.OnCreate_UIMentDlg(eFlowState.MissionMent);
				}
			}				
		}
	}
	
	public void UpdateStage()
	{
		// DrawStage runs first, so its boss dialog is requested before any mission dialog from
		// DrawBoss.
		DrawStage();
		DrawBoss();
	}
	
	public void OnClickPrevBtn()
	{
		if(isShowPopup())
		{
			return;
		}		
		
		// The click sound plays even on theme 1, where the theme does not change.
		Scene.m_SoundEffectObj1.PlayClick();
		
		if(m_ThemeNo > 1)
		{
			m_ThemeNo--;
			UpdateNavi();
			UpdateStage();			
		}
	}
	
	public void OnClickNextBtn()
	{
		if(isShowPopup()) 
		{
			return;
		}		
		
		Scene.m_SoundEffectObj1.PlayClick();
		
		ScoreData scoreData = ScoreInfo.GetData(Util.ComputeBossStageNo(m_ThemeNo));
		// Moving forward needs the current theme's boss to be cleared. On the last theme the same
		// condition opens the congratulation screen instead.
		if(scoreData != null && scoreData.isClearStage())
		{
			if(m_ThemeNo < 7)
			{
				m_ThemeNo++;
				UpdateNavi();
				UpdateStage();
			}
			else
			{
				//Congratulation
				Scene.OnCreate_UICongratulation();
			}
		}
	}
	
	public void OnClickStage(GameObject StageObj)
	{		
		if(isShowPopup()) return;
		
		Scene.m_SoundEffectObj1.PlayClick();

		// The slot number comes from the clicked object's name, for example "4", and is combined
		// with the theme to give the global stage number.
		int iStageNo = Util.ComputeStageNo(m_ThemeNo, int.Parse(StageObj.name));
		// Stages past the next playable one are locked and ignored. The sound has already played
		// by this point.
		if(iStageNo > PlayerInfo.m_MaxStageNo + 1)
		{
			return;
		}
		
		m_SelectStageNo = iStageNo;
		
		NPanel PopupObj = (NPanel)NTool.GetChildComponent(gameObject, "StartStage");
		PopupObj.show = true;
		PopupObj.normalBackground = NTool.GetAlphaBg();
		
		NPanel MapIcon = (NPanel)NTool.GetChildComponent(gameObject, "StartStage/Bg/Map_Icon");
		// The map icon is keyed by the global stage number padded to two digits.
		MapIcon.normalBackground = NTool.LoadTexture2D(string.Format("Img/Stage/{0:D2}", iStageNo));
		
		Number NoTheme = (Number)NTool.GetChildComponent(gameObject, "StartStage/Bg/StageNo/D1");
		NoTheme.SetValue(m_ThemeNo);
		
		Number NoStage = (Number)NTool.GetChildComponent(gameObject, "StartStage/Bg/StageNo/D2");
		NoStage.SetValue(int.Parse(StageObj.name));

		int iStars = ScoreInfo.GetStars(iStageNo);
		// Shows stars 1 to iStars. For example, 2 stars shows Star1 and Star2 and hides Star3.
		for(int i=1;i<=3;++i)
		{
			NPanel StarObj = (NPanel)NTool.GetChildComponent(gameObject, string.Format("StartStage/Bg/Star{0}", i));
			if(i <= iStars)
			{
				StarObj.show = true;
			}
			else
			{
				StarObj.show = false;
			}
		}

		MapData mapData = MapInfo.GetMap(iStageNo);
		
		NLabel PlayTime = (NLabel)NTool.GetChildComponent(gameObject, "StartStage/Bg/PlayTime");
		PlayTime.text = NTool.TimeFormat(mapData.m_PlayTime);
		
		NLabel Reward = (NLabel)NTool.GetChildComponent(gameObject, "StartStage/Bg/Reward");
		Reward.text = NTool.DecimalFormat(mapData.m_Reward1);
		
		NLabel NeedStamina = (NLabel)NTool.GetChildComponent(gameObject, "StartStage/Bg/StartBtn/Stamina");
		NeedStamina.text = string.Format("-{0}", mapData.m_PlayStamina);
	}
	
	/// <summary>
	/// Unlike OnClickStage, there is no lock check here. Access depends on the caller, such as the
	/// boss tap, which needs m_BossSprite to be set.
	/// </summary>
	public void OnClickBossStage()
	{
		if(isShowPopup()) return;
		
		Scene.m_SoundEffectObj1.PlayClick();
		
		int iStageNo = Util.ComputeBossStageNo(m_ThemeNo);
		m_SelectStageNo = iStageNo;
		
		MapData mapData = MapInfo.GetMap(iStageNo);		
		ScoreData scoreData = ScoreInfo.GetData(iStageNo);
		
		int iReward = 0;
		NPanel BossBgObj = (NPanel)NTool.GetChildComponent(gameObject, "StartBoss/Bg");
		
		// An uncleared boss offers m_Reward2 as the first-clear reward, and a cleared boss offers
		// m_Reward3. The RepeatReward label always shows m_Reward1.
		if(scoreData.isClearStage() == false)
		{
			iReward = mapData.m_Reward2;
			BossBgObj.normalBackground = NTool.LoadTexture2D("Img/Stage_BossBG");
		}
		else
		{
			iReward = mapData.m_Reward3;
			BossBgObj.normalBackground = NTool.LoadTexture2D("Img/Stage_BossBG2");
		}
		
		
		NPanel PopupObj = (NPanel)NTool.GetChildComponent(gameObject, "StartBoss");
		PopupObj.show = true;
		PopupObj.normalBackground = NTool.GetAlphaBg();
		
		NSprite BossChar = (NSprite)NTool.GetChildComponent(gameObject, "StartBoss/Bg/BossChar");
		// The two frames are the theme's walking images, restarted from frame 0 each time the
		// popup opens.
		BossChar.m_Sprites[0] = NTool.LoadTexture2D(string.Format("Img/Boss/{0:D2}Boss_Walking01", m_ThemeNo));
		BossChar.m_Sprites[1] = NTool.LoadTexture2D(string.Format("Img/Boss/{0:D2}Boss_Walking02", m_ThemeNo));
		BossChar.drawIndex = 0;
		BossChar.Play();
		
		Number NoTheme = (Number)NTool.GetChildComponent(gameObject, "StartBoss/Bg/StageNo/D1");
		NoTheme.SetValue(m_ThemeNo);
		
		Number NoStage = (Number)NTool.GetChildComponent(gameObject, "StartBoss/Bg/StageNo/D2");
		NoStage.SetValue(10);

		NLabel PlayTime = (NLabel)NTool.GetChildComponent(gameObject, "StartBoss/Bg/PlayTime");
		PlayTime.text = NTool.TimeFormat(mapData.m_PlayTime);
		
		NLabel Reward = (NLabel)NTool.GetChildComponent(gameObject, "StartBoss/Bg/FirstReward");
		Reward.text = NTool.DecimalFormat(iReward);
		
		NLabel Reward2 = (NLabel)NTool.GetChildComponent(gameObject, "StartBoss/Bg/RepeatReward");
		Reward2.text = NTool.DecimalFormat(mapData.m_Reward1);
		
		NLabel NeedKey = (NLabel)NTool.GetChildComponent(gameObject, "StartBoss/Bg/StartBtn/Key");
		NeedKey.text = string.Format("-{0}", mapData.m_PlayKey);
		
		NLabel NeedStamina = (NLabel)NTool.GetChildComponent(gameObject, "StartBoss/Bg/StartBtn/Stamina");
		NeedStamina.text = string.Format("-{0}", mapData.m_PlayStamina);
	}
	
	public void OnClickStartGameBtn()
	{				
		Scene.m_SoundEffectObj1.PlayClick();
		
		MapData mapData = MapInfo.GetMap(m_SelectStageNo);
		
		// Only when PlayGame returns true does the start proceed. The button is disabled so a
		// second tap cannot start another coroutine.
		if(PlayerInfo.PlayGame(mapData.m_PlayStamina, mapData.m_PlayKey))
		{
			NButton StartBtn = (NButton)NTool.GetChildComponent(gameObject, "StartStage/Bg/StartBtn");
			StartBtn.enable = false;
			StartCoroutine(EnumeratorStartGame(mapData.m_PlayStamina));
		}
		else
		{
			// For a normal stage, stamina is checked before keys. The boss version checks keys
			// first. Each alert hides itself 3 s later through HideAlert.
			if(PlayerInfo.m_Stamina < mapData.m_PlayStamina)
			{
				Util.ShowAlert(gameObject, eAlertType.Stamina);		
				Invoke("HideAlert", 3);
				
				//Shop마켓
				Scene.OnCreate_UIShopStamina();
			}
			else if(PlayerInfo.m_Keys < mapData.m_PlayKey)
			{
				Util.ShowAlert(gameObject, eAlertType.Key);
				Invoke("HideAlert", 3);		
				
				//Shop마켓
				Scene.OnCreate_UIShopKey();
			}
		}
	}
	
	/// <summary>
	/// Flies a "-stamina" effect from the start button, waits one second for it, then leaves for
	/// the game.
	/// </summary>
	IEnumerator EnumeratorStartGame(int iPlayStamina)
	{
		GameObject ParentObj = NTool.GetChildGameObject(gameObject, "StartStage/Bg/StartBtn");
		ParentObj.GetComponent<NAnimateScale>().Stop();
		
		GameObject StaminaObj = Instantiate(Resources.Load("Prefab/Effect/Effect_Stamina")) as GameObject;
		StaminaObj.transform.parent = ParentObj.transform;
		
		NLabel LabelObj = (NLabel)NTool.GetChildComponent(StaminaObj, "Val");
		LabelObj.text = string.Format("-{0}", iPlayStamina);
		
		NPanel PanelObj = StaminaObj.GetComponent<NPanel>();
		Rect tPos = PanelObj.position;
		tPos.x = 166;
		tPos.y = 85;
		PanelObj.position = tPos;
		
		StaminaObj.GetComponent<MoveAni>().Move();
		yield return new WaitForSeconds(1.0f);
		
		// Unity defers Destroy to the end of the frame, so the rest of this coroutine still runs
		// within the same frame.
		Destroy(gameObject);
		
		GameObject BgObj = GameObject.Find("Bg");
		// Uses the background DrawBoss last chose for this theme.
		BgObj.renderer.material.mainTexture = NTool.LoadTexture3D(m_PlayBg);
		
		PlayerInfo.m_StageNo = m_SelectStageNo;
		Scene.OnStartGame();
	}
	
	/// <summary>
	/// Same sequence as EnumeratorStartGame, but with both a key effect and a stamina effect. They
	/// are placed at y 85 and y 145 so they do not overlap.
	/// </summary>
	IEnumerator EnumeratorStartBossGame(int iPlayStamina, int iPlayKey)
	{
		GameObject ParentObj = NTool.GetChildGameObject(gameObject, "StartBoss/Bg/StartBtn");
		ParentObj.GetComponent<NAnimateScale>().Stop();
		
		GameObject Obj = Instantiate(Resources.Load("Prefab/Effect/Effect_Key")) as GameObject;
		Obj.transform.parent = ParentObj.transform;
		
		NLabel LabelObj = (NLabel)NTool.GetChildComponent(Obj, "Val");
		LabelObj.text = string.Format("-{0}", iPlayKey);
		
		NPanel PanelObj = Obj.GetComponent<NPanel>();
		Rect tPos = PanelObj.position;
		tPos.x = 166;
		tPos.y = 85;
		PanelObj.position = tPos;
		
		GameObject Obj2 = Instantiate(Resources.Load("Prefab/Effect/Effect_Stamina")) as GameObject;
		Obj2.transform.parent = ParentObj.transform;
		
		LabelObj = (NLabel)NTool.GetChildComponent(Obj2, "Val");
		LabelObj.text = string.Format("-{0}", iPlayStamina);
		
		NPanel PanelObj2 = Obj2.GetComponent<NPanel>();
		Rect tPos2 = PanelObj2.position;
		tPos2.x = 166;
		tPos2.y = 145;
		PanelObj2.position = tPos2;
		
		Obj.GetComponent<MoveAni>().Move();
		Obj2.GetComponent<MoveAni>().Move();
		
		yield return new WaitForSeconds(1.0f);
		
		Destroy(gameObject);
		
		GameObject BgObj = GameObject.Find("Bg");
		BgObj.renderer.material.mainTexture = NTool.LoadTexture3D(m_PlayBg);
		
		PlayerInfo.m_StageNo = m_SelectStageNo;
		Scene.OnStartBossStage();
	}	
	
	public void OnClickCloseStartStageBtn()
	{
		Scene.m_SoundEffectObj1.PlayClick();
		
		NPanel PopupObj = (NPanel)NTool.GetChildComponent(gameObject, "StartStage");
		PopupObj.show = false;
		// Clearing the selection keeps a closed popup's stage from being started later.
		m_SelectStageNo = -1;
	}
	
	public void OnClickStartBossGameBtn()
	{
		Scene.m_SoundEffectObj1.PlayClick();
		
		MapData mapData = MapInfo.GetMap(m_SelectStageNo);
		
		if(PlayerInfo.PlayGame(mapData.m_PlayStamina, mapData.m_PlayKey))
		{
			NButton StartBtn = (NButton)NTool.GetChildComponent(gameObject, "StartBoss/Bg/StartBtn");
			StartBtn.enable = false;
			StartCoroutine(EnumeratorStartBossGame(mapData.m_PlayStamina, mapData.m_PlayKey));			
		}
		else
		{
			if(PlayerInfo.m_Keys < mapData.m_PlayKey)
			{
				Util.ShowAlert(gameObject, eAlertType.Key);
				Invoke("HideAlert", 3);				
				
				//Shop마켓
				Scene.OnCreate_UIShopKey();
			}
			else if(PlayerInfo.m_Stamina < mapData.m_PlayStamina)
			{
				Util.ShowAlert(gameObject, eAlertType.Stamina);		
				Invoke("HideAlert", 3);
				
				//Shop마켓
				Scene.OnCreate_UIShopStamina();
			}
		}
	}
	
	public void OnClickCloseStartBossStageBtn()
	{
		Scene.m_SoundEffectObj1.PlayClick();
		
		NPanel PopupObj = (NPanel)NTool.GetChildComponent(gameObject, "StartBoss");
		PopupObj.show = false;
		m_SelectStageNo = -1;		
	}
	
	public void OnClickSetting()
	{
		if(isShowPopup()) return;
		Scene.m_SoundEffectObj1.PlayClick();
		
		//옵션
		Scene.OnCreate_UIOption();		
	}
	
	public void OnClickUpgradeBtn()
	{
		if(isShowPopup()) return;		
		Scene.m_SoundEffectObj1.PlayClick();
		
		// At the top level there is no data for the next attack point, so the click does nothing
		// beyond the sound.
		WeaponData weaponData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint+1);
		if(weaponData == null) return;
		
		// The cost comes from the current level's data, the same value shown on the button.
		weaponData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint);
		
		if(PlayerInfo.UpgradeWeapon(weaponData.iUpgradeNeedGold))
		{
			m_isPause = true;
			
			GameObject BtnObj = NTool.GetChildGameObject(gameObject, "Weapon/UpgradeBtn");
			BtnObj.GetComponent<NAnimateScale>().Play();

			// The progress bar advances every 0.05 s, starting after 0.1 s. m_isPause keeps other
			// clicks out until it completes.
			InvokeRepeating("DoWeaponUpgradeProgressBar", 0.1f, 0.05f);	
		}
		else
		{
			Util.ShowAlert(gameObject, eAlertType.Gold);
			Invoke("HideAlert", 3);			
			
			//Shop마켓
			Scene.OnCreate_UIShopKey();
		}
	}
	
	public void DoWeaponUpgradeProgressBar()
	{
		NProgressBar ProgressBarObj = (NProgressBar)NTool.GetChildComponent(gameObject, "Weapon/UpgradeBtn/Bar");
		// Each tick adds 1.0 to fillRate until it reaches max. For example, a max of 20 would take
		// about 20 ticks, or roughly one second.
		float fValue = ProgressBarObj.fillRate;
		
		if(fValue >= ProgressBarObj.max)
		{
			CancelInvoke("DoWeaponUpgradeProgressBar");
			
			// Data for the next level becomes the current level's data once m_AttackPoint is
			// incremented below, so its icon and cost are what the panel shows next.
			WeaponData weaponData = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint+1);
			if(weaponData == null) return;
			PlayerInfo.m_AttackPoint++;
							
			NPanel WeaponAttackPoint = (NPanel)NTool.GetChildComponent(gameObject, "Weapon/AttackPoint");
			WeaponAttackPoint.normalBackground = NTool.LoadTexture2D(string.Format("Img/{0}", weaponData.sWeaponIcon));
			
			NLabel WeaponPoint = (NLabel)NTool.GetChildComponent(gameObject, "Weapon/AttackPoint/Val");
			WeaponPoint.text = string.Format("{0}", PlayerInfo.m_AttackPoint);			
			
			NLabel WeaponUpgradeVal = (NLabel)NTool.GetChildComponent(gameObject, "Weapon/UpgradeBtn/Val");
		
			if(WeaponInfo.isMaxAttackPoint() == false)
			{
				WeaponUpgradeVal.text = NTool.DecimalFormat(weaponData.iUpgradeNeedGold);
			}
			else
			{
				NTool.SetLabelStyle(WeaponUpgradeVal, Locale.TextData(61));
			}
			
			NSprite WeaponEffectObj = (NSprite)NTool.GetChildComponent(gameObject, "Weapon/AttackPoint/Effect");
			// The sprite calls back OnAnimateEndWeaponUpgradeEffect by name when its animation
			// ends, so that method name must stay unchanged.
			WeaponEffectObj.SetNotify(gameObject, "OnAnimateEndWeaponUpgradeEffect");
			WeaponEffectObj.show = true;
			WeaponEffectObj.drawIndex = 0;
			WeaponEffectObj.Play();			
			
			// Reset so the next upgrade's bar starts from empty.
			ProgressBarObj.fillRate = 0.0f;
			
			m_isPause = false;
		}
		else
		{
			ProgressBarObj.fillRate = fValue + 1.0f;
		}
	}
	
	/// <summary>
	/// Runs after the upgrade animation. It hides the effect, refreshes the gold label, then
	/// re-evaluates whether the blink hint still applies with the remaining gold.
	/// </summary>
	public void OnAnimateEndWeaponUpgradeEffect()
	{
		NSprite WeaponEffectObj = (NSprite)NTool.GetChildComponent(gameObject, "Weapon/AttackPoint/Effect");
		WeaponEffectObj.show = false;
		
		NLabel Gold = (NLabel)NTool.GetChildComponent(gameObject, "Bar_Gold/Value");
		Gold.text = NTool.DecimalFormat(PlayerInfo.m_Golds);		
		
		CheckAlarmUpgradeWeapon();
	}
	
	public void OnClickAddStaminaBtn()
	{
		if(isShowPopup()) return;
		Scene.m_SoundEffectObj1.PlayClick();
		
		//Shop마켓
		Scene.OnCreate_UIShopStamina();
	}
	
	public void OnClickAddKeyBtn()
	{
		if(isShowPopup()) return;
		Scene.m_SoundEffectObj1.PlayClick();
		
		//Shop마켓
		Scene.OnCreate_UIShopKey();		
	}
	
	#region Alert
	
	/// <summary>
	/// Called by name through Invoke, 3 s after an alert is shown.
	/// </summary>
	public void HideAlert()
	{
		NPanel PopupObj = (NPanel)NTool.GetChildComponent(gameObject, "Popup");
		PopupObj.show = false;
	}
	
	private void ShowLockOrClearText()
	{
		int iStageNo = Util.ComputeBossStageNo(m_ThemeNo);
		// On a cleared boss the door panel is still shown, so this return is what keeps the lock
		// text from appearing there.
		if(ScoreInfo.isClearStage(iStageNo))
		{
			return;
		}
		
		NPanel PopupObj = (NPanel)NTool.GetChildComponent(gameObject, "Stage/LockOrClear/Text");
		NLabel TextObj = (NLabel)NTool.GetChildComponent(gameObject, "Stage/LockOrClear/Text/Desc");
		NTool.SetLabelStyle(TextObj, Locale.TextData(62));
		PopupObj.show = true;
		// The text hides itself after 3 s through HideLockOrClearText.
		Invoke("HideLockOrClearText", 3);
	}
	
	private void HideLockOrClearText()
	{
		NPanel PopupObj = (NPanel)NTool.GetChildComponent(gameObject, "Stage/LockOrClear/Text");
		PopupObj.show = false;
	}
	#endregion
	
	public void OnClickMainBtn()
	{		
		// Destroy is deferred to the end of the frame, so the sound and the main screen creation
		// below still run.
		Destroy(gameObject);
		Scene.m_SoundEffectObj1.PlayClick();
		
		Scene.OnCreate_UIMain();		
	}
	
	public void DoKeyEventHandler() 
	{		
		//터치
		if(Input.touchCount == 1)
		{
			// Acts only when exactly one touch begins, and hit-tests with Input.mousePosition
			// rather than the touch position.
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// The boss sprite is tested first. The door is tested only if the boss was not
				// hit.
				if(m_BossSprite != null && m_BossSprite.Contains(Input.mousePosition) && m_BossSprite.show == true)
				{
					OnClickBossStage();
				}
				else if(m_LockOrClearObj != null && m_LockOrClearObj.Contains(Input.mousePosition))
				{
					ShowLockOrClearText();
				}
			}
		}
	}
}

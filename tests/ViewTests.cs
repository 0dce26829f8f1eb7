/*
 * Checks the shipped resources against what the game looks up at run time. Lookups holds one entry
 * per prefab: a path under "Prefab/" ending in a colon, followed by space-separated tokens
 * "childPath=TypeName". An empty child path means the prefab root. A token without '=' only needs
 * the child to exist. The second test walks stage numbers 1 to 70 and 801. For each it needs a map
 * prefab, a MapInfo row from MapInfo.Load, and a nonzero, even child count.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTests
{
    // prefab: child path = component the code casts it to, as the windows look them up.
    static readonly string[] Lookups =
    {
        "GUI/UILoading: =UILoading Text=NLabel",
        "GUI/UIAlarm: =UIAlarm RightBar=NPanel LeftBar=NPanel",
        "GUI/UIStage: =UIStage Bar_Stamina/Timer=NTimer Bar_Stamina/Value=NLabel Bar_Key/Value=NLabel Bar_Gold/Value=NLabel Weapon=NPanel Weapon/AttackPoint/Val=NLabel Weapon/AttackPoint/Effect=NSprite Weapon/UpgradeBtn=NAnimateScale Weapon/UpgradeBtn/Val=NLabel Weapon/UpgradeBtn/Bar=NProgressBar Stage/9=NAnimateScale Stage/9/Name/D1=Number Stage/9/Name/D2=Number Stage/9/Stars=NPanel Stage/Mission/Desc=NLabel Stage/Mission/3/On=NPanel Stage/Mission/ChallengeBtn=NButton Stage/LockOrClear/RetryBtn=NButton Stage/LockOrClear/Text/Desc=NLabel Stage/BossNo/D2=Number Stage/BossArea=NPanel Navi/Page=Number Navi/PrevBtn=NButton Navi/NextBtn=NButton StartStage/Bg/Map_Icon=NPanel StartStage/Bg/StageNo/D2=Number StartStage/Bg/Star3=NPanel StartStage/Bg/PlayTime=NLabel StartStage/Bg/Reward=NLabel StartStage/Bg/StartBtn/Stamina=NLabel StartBoss/Bg/BossChar=NSprite StartBoss/Bg/StageNo/D1=Number StartBoss/Bg/FirstReward=NLabel StartBoss/Bg/RepeatReward=NLabel StartBoss/Bg/StartBtn/Key=NLabel Popup/Desc=NLabel Popup/Stamina=NPanel Popup/Key=NPanel Popup/Gold=NPanel",
        "GUI/SelectCursorIcon: =NPanel =NAnimatePosition",
        "GUI/UIStartStage: =UIStartStage Bg=NAnimatePosition Bg/Theme/Value=Number Bg/StageNo=Number Bg/TipBg=NPanel Bg/TipBg/Tip1=NLabel Bg/TipBg/Tip2/3=NLabel Bg/TipBg/Tip3=NLabel",
        "GUI/UIPlay: =UIPlay TimerGuage=NProgressBar TimerGuage/PlayTimer=NTimer ComboEffect=Combo ComboEffect/Val=Number CharArea=NPanel Bonus=Bonus Bonus/E=NAnimateScale Bonus/E/Effect=NSprite AutoRefresh/Val=NLabel Refresh/Desc=NLabel",
        "GUI/UIPlayBoss: =UIPlayBoss TimerGuage/PlayTimer=NTimer ComboEffect/Val=Number CharArea=NPanel Bonus/B/Effect=NSprite AutoRefresh/Val=NLabel",
        "GUI/UIPlayBonus: =UIPlayBonus PauseBtn=NButton TimerGuage/PlayTimer=NTimer ComboEffect=Combo",
        "GUI/UIPlayInfinity: =UIPlayInfinity TimerGuage/PlayTimer=NTimer ComboEffect=Combo",
        "GUI/UIZoom: =UIZoom ZoomInBtn=NButton ZoomOutBtn=NButton",
        "GUI/UIStartBonusStage: =UIStartBonusStage =NAnimatePosition",
        "GUI/UIStageClear: =UIStageClear =NAnimateScale Bg/StageNo/D1=Number Bg/Star3=NAnimateScale Bg/GainGold=NAnimateLabel Bg/RewardGold=NAnimateLabel Bg/GainKey=NAnimateLabel NextBtn=NButton ShareBtn=NButton",
        "GUI/UIBonusClear: =UIStageClear =NAnimateScale Bg/Star1=NAnimateScale NextBtn=NButton",
        "GUI/UIBossClear: =UIBossClear =NAnimateScale Bg=NPanel Bg/BossNo/D2=Number Char=NSprite Bg/RewardKey=NAnimateLabel Bg/GainKey=NAnimateLabel NextBtn=NButton ShareBtn=NButton",
        "GUI/UIGameOver: =UIGameOver =NAnimateScale DoneBtn=NButton Bg/Weapon/AttackPoint/Effect=NSprite Bg/Weapon/UpgradeBtn/Bar=NProgressBar Bg/Text1=NLabel Bg/Text2=NLabel Bg/GainGold=NAnimateLabel Bg/GainKey=NAnimateLabel",
        "GUI/UITopMenu: =UITopMenu Bar_Stamina/Timer=NTimer Bar_Stamina/Value=NLabel Bar_Key/Value=NAnimateLabel Bar_Gold/Value=NAnimateLabel Popup=NPanel",
        "GUI/UIOption: =UIOption =NAnimatePosition Bg/MusicBtn=NButton Bg/SoundBtn=NButton",
        "GUI/UIPause: =UIPause =NAnimatePosition Bg/MusicBtn=NButton Bg/SoundBtn=NButton",
        "GUI/UITutorial: =UITutorial =NAnimatePosition FiveBtn=NButton Grp5=NPanel Grp3/Rule7=NLabel Grp4/Rule3=NLabel",
        "GUI/UIExit: =UIExit =NWindow",
        "GUI/UIMentDlg: =UIMentDlg =NAnimatePosition NextBtn=NAnimateScale Bg/Char=NSprite Bg/Ment=NLabel",
        "GUI/UITimeCharge: =UITimeCharge =NAnimatePosition Bg/Desc=NLabel Bg/Cash=NLabel",
        "GUI/UICongratulation: =UICongratulation =NAnimateScale Bg/Desc=NLabel Bg/DoneBtn=NButton Bg/ShareBtn=NButton",
        "GUI/UIInfinity: =NWindow Popup=UIInfinity Popup/Bg/Text=NLabel Popup/Bg/HighScore=NLabel Popup/Bg/HighLevel=NLabel",
        "GUI/UIInfinityGameOver: =UIInfinityGameOver =NAnimateScale DoneBtn=NButton ShareBtn=NButton Bg/HighScore=NAnimateLabel Bg/Level=NAnimateLabel Bg/NewRecord2=NPanel",
        "GUI/UIRefresh: =UIRefresh Bg/Desc=NLabel", "GUI/UIShopKey: =UIShopKey Bg/Desc=NLabel", "GUI/UIShopStamina: =UIShopStamina Bg/Desc=NLabel", "GUI/UIPopup: =UIPopup Bg/Desc=NLabel",
        "Effect/Effect_Item: =NPanel =ItemEffectAni", "Effect/Effect_Weapon: =NSprite =WeaponEffectAni",
        "Effect/Effect_Combo: =MoveAni Attack=Number Combo=NPanel Bomb=NPanel", "Effect/Effect_Damage: =Number =MoveAni", "Effect/Effect_Text: =NPanel =MoveAni",
        "Effect/Effect_BossSleep: =BossSleepEffectAni", "Effect/Effect_Stamina: =MoveAni Val=NLabel", "Effect/Effect_Key: =MoveAni Val=NLabel",
        "Effect/E_select: =Animation =BlockSelectEffectAni", "Effect/Eff_Select: =Particle =ParticleSystem", "Effect/Eff_Clear: =Particle", "Effect/Eff_BonusClear: =Particle", "Effect/Eff_ItemTab: =Particle", "Effect/Eff_Dust001: =Particle",
        "Sound/SoundBGM: =SoundBGM =AudioSource", "Sound/SoundEffect: =SoundEffect =AudioSource",
        "Char/Char09: =NSpriteAnimator =BossCharAni HpGauge=NProgressBar", "Char/Boss07: =NSpriteAnimator =BossCharAni HpGauge=NProgressBar",
        "Block/039: =BoxCollider =Animation Group01/H3", "Block/C_block: =BoxCollider",
    };

    [Fact]
    public void EveryChildTheCodeLooksUpIsThereWithItsComponent()
    {
        foreach (string entry in Lookups)
        {
            // Tokens are split on single spaces, so child paths can't contain spaces. For
            // "GUI/UILoading: =UILoading Text=NLabel" this gives "GUI/UILoading:", "=UILoading"
            // and "Text=NLabel".
            string[] parts = entry.Split(' ');
            // The colon is trimmed before loading, so the example loads "Prefab/GUI/UILoading".
            GameObject root = (GameObject)Resources.Load("Prefab/" + parts[0].TrimEnd(':'));
            // ReferenceEquals tests the raw reference and bypasses UnityEngine.Object's overloaded
            // ==. The failure message carries the whole entry.
            Assert.True(!ReferenceEquals(root, null), entry);
            // Every token after the prefab path is one lookup.
            foreach (string lookup in parts.Skip(1))
            {
                // "=UILoading" splits into an empty path and "UILoading". "Group01/H3" splits into
                // a single part, so pc.Length is 1 and only its existence is checked.
                string[] pc = lookup.Split('=');
                // FindChild resolves a slash-separated path below the root, for example
                // "Weapon/UpgradeBtn/Bar".
                Transform t = pc[0].Length == 0 ? root.transform : root.transform.FindChild(pc[0]);
                // Reports the prefab and the missing path.
                Assert.True(!ReferenceEquals(t, null), parts[0] + " lacks " + pc[0]);
                // Host.FindType turns the type name into a Type for GetComponent. Root tokens such
                // as "=NPanel =NAnimatePosition" require both components on the same object.
                if (pc.Length > 1) Assert.True(!ReferenceEquals(t.gameObject.GetComponent(Host.FindType(pc[1])), null), parts[0] + " " + pc[0] + " lacks " + pc[1]);
            }
        }
    }

    [Fact]
    public void EveryStageHasItsMapAndItsRowAndAnEvenBoard()
    {
        // GetMap reads rows loaded here, so this must run before the loop.
        MapInfo.Load();
        // Range(1, 70) yields stages 1 through 70, and 801 is appended as the only stage beyond
        // them.
        foreach (int stage in Enumerable.Range(1, 70).Concat(new[] { 801 }))
        {
            // D3 pads the number to three digits: stage 7 loads "Prefab/Map/stage_007", and 801
            // loads "stage_801".
            GameObject map = (GameObject)Resources.Load(string.Format("Prefab/Map/stage_{0:D3}", stage));
            // A missing prefab fails with its stage number.
            Assert.True(!ReferenceEquals(map, null), "stage " + stage);
            Assert.True(MapInfo.GetMap(stage) != null, "map row " + stage);
            // The board needs at least one child and an even count. A prefab with 0 or 35 children
            // fails, and one with 36 passes.
            Assert.True(map.transform.childCount > 0 && map.transform.childCount % 2 == 0, "stage " + stage);
        }
    }
}

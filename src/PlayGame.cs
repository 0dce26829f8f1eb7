/*
 * Runs the matching play of a stage. Update turns a single touch into a raycast on a block,
 * ProcessSelectBlockObject keeps up to two selected blocks, and ProcessAction removes a same-type
 * pair from m_Stage, scores it through OnUpdateScore and asks the play window to check for the
 * end. The public clear methods start coroutines that block input through m_isPause, remove blocks
 * with short delays and then send a message back to the caller. m_objSelect1 and m_objSelect2 are
 * shared by every path: combo text, items and weapon shots are placed at the selected blocks, so
 * they must be read before the selections are cleared. Weapon shots fire at the boss character,
 * with one extra shot per combo up to the weapon's limit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayGame : MonoBehaviour
{
    //stage obj
    public Stage m_Stage = null;

    // current selected obj
    GameObject m_objSelect1;
    GameObject m_objSelect2;

    /// <summary>
    /// Play window taken from Scene in Awake; it is asked for combos and HP, and told of scores,
    /// combo pauses, timer pauses and the finish check.
    /// </summary>
    UIPlayBase m_PlayWnd;

    // window manager
    NWindowMgr m_WindowMgr;

    // Pause
    bool m_isPause;

    // Weapon
    GameObject m_BossChar;

    // Item rand type
    int m_ItemRandType = (int)eRandType.Item1;

    /// <summary>
    /// Item IDs are 1-based: ItemID 1 uses m_ItemName[0] ("Item_B") and the largest valid ID, 21,
    /// uses "Item_Key". The name is also the object name and builds the texture path
    /// "Img/&lt;name&gt;".
    /// </summary>
    public static string[] m_ItemName = new string[] { "Item_B",
                                                "Item_O",
                                                "Item_N",
                                                "Item_U",
                                                "Item_S",
                                                "Item_T",
                                                "Item_I",
                                                "Item_M",
                                                "Item_E",
                                                "Item_Refresh",
                                                "Item_Clear",
                                                "Item_AllClear",
                                                "Item_Time",
                                                "Item_RefreshTime",
                                                "Item_Money25",
                                                "Item_Money50",
                                                "Item_Money100",
                                                "Item_Point100",
                                                "Item_Point500",
                                                "Item_Point1000",
                                                "Item_Key",};

    void Awake()
    {
        m_isPause = false;

        m_objSelect1 = null;
        m_objSelect2 = null;
        m_WindowMgr = NTool.GetWindowMgr();
        m_PlayWnd = Scene.m_PlayWnd;


        // Infinity stages always draw items from the infinity table. Other stages take theirs
        // from MapInfo.
        if(Scene.m_StageType != eStageType.Infinity_Stage){
            m_ItemRandType = MapInfo.RandType();
        }else{
            m_ItemRandType = (int)eRandType.Infinity_Item;
        }
        Util.Log("item rand type {0}",m_ItemRandType);
    }

    /// <summary>
    /// While true, Update ignores all touches. The clear coroutines and InstantiateWeapon also set
    /// this flag.
    /// </summary>
    public void SetPause( bool bPause ){
        m_isPause = bPause;
    }


    /// <summary>
    /// Starts the random pair clear. When it ends, CbObj gets sFuncName by SendMessage; a null
    /// CbObj just skips that call.
    /// </summary>
    public void ClearRandomSelectBlocksOfStage( GameObject CbObj, string sFuncName ){
        StartCoroutine( EnumeratorClearSelectBlocksOfStage(CbObj, sFuncName) );
    }

    /// <summary>
    /// Clears up to five same-type pairs. It draws random types from the stage's selectable types,
    /// pairs their blocks in dictionary order, and removes, scores and animates each pair.
    /// </summary>
    IEnumerator EnumeratorClearSelectBlocksOfStage( GameObject CbObj, string sFuncName )
    {
        // Set first so that no touch can change the selections while the coroutine yields.
        m_isPause = true;
        List<int> tTypeList = m_Stage.GetSelectableBlockType();
        if(tTypeList != null){
            int iSum = 0;
            m_PlayWnd.PauseCombo();
            // Drops the player's half-made selection and returns those blocks to idle, because the
            // loop reuses m_objSelect1 and m_objSelect2 for each pair.
            Unselect();
            // Each type is drawn once, since it is removed from the list. The loop stops at five
            // pairs or when no types remain. Example: three types with two pairs each give five
            // pairs, and the sixth is left.
            while(tTypeList.Count > 0 && iSum < 5){
                int iRnd = UnityEngine.Random.Range(0, tTypeList.Count);
                int iType = tTypeList[iRnd];
                tTypeList.RemoveAt(iRnd);

                Dictionary<string, BlockData> tBlockDicts = m_Stage.GetBlocksOfType(iType);
                if(tBlockDicts != null){
                    int iPair = 0;
                    BlockData block1 = null;
                    BlockData block2 = null;
                    string sBlockName = string.Empty;

                    // Consecutive entries form a pair. With an odd number of blocks, the last one
                    // stays on the stage.
                    foreach(KeyValuePair<string,BlockData> kvp in tBlockDicts)
                    {
                        if(0 == iPair){
                            iPair = 1;
                            block1 = m_Stage.GetBlockData(kvp.Key);
                            sBlockName = kvp.Key;
                        }else{
                            iPair = 0;
                            block2 = m_Stage.GetBlockData(kvp.Key);
                            if(block1 == null || block2 == null){
                                continue;
                            }
                            int iBlockType = block1.m_iType;
                            
                            // The selections are set so that OnUpdateScore can place its combo
                            // text at m_objSelect2.
                            m_objSelect1 = block1.m_Obj;
                            m_objSelect2 = block2.m_Obj;
                            if(m_objSelect1 == null || m_objSelect2 == null){
                                continue;
                            }

                            // remove block data in stage
                            m_Stage.Remove(sBlockName);
                            m_Stage.Remove(kvp.Key);

                            // update socre
                            int iCombos = OnUpdateScore((int)eScoreType.Bomb,iBlockType);
                        
                            // action
                            BlockAni AniObj1 = m_objSelect1.GetComponent<BlockAni>();
                            BlockAni AniObj2 = m_objSelect2.GetComponent<BlockAni>();
                            // More than three combos add the bonus particle to both blocks.
                            if(iCombos > 3){
                                AniObj1.SetBonuseParticle(true);
                                AniObj2.SetBonuseParticle(true);
                            }
                            AniObj1.Play(eBlockAni.Succ1_Item);
                            AniObj2.Play(eBlockAni.Succ2_Item);
                        
                            m_objSelect1 = null;
                            m_objSelect2 = null;

                            iSum++;
                            // The break leaves the inner loop; the outer while stops on iSum too.
                            if(iSum >= 5){
                                break;
                            }
                        }
                    
                        // Waits 0.1 s after every entry, including the first block of each pair,
                        // so one pair takes about 0.2 s.
                        yield return new WaitForSeconds(0.1f);
                    }
                }
            }
        }
        // This one-second wait also runs when there are no selectable types, so the callback
        // always comes at least a second after the call.
        yield return new WaitForSeconds(1.0f);
        if(CbObj != null){
            CbObj.SendMessage(sFuncName, SendMessageOptions.DontRequireReceiver);
        }
        // ResumeCombo runs even when the type list was null and PauseCombo was never called.
        m_PlayWnd.ResumeCombo();
        m_isPause = false;
    }

    public void ClearAllBlocksOfStage( GameObject CbObj, string sFuncName ){
        StartCoroutine( EnumeratorClearAllBlocksOfStage(CbObj, sFuncName) );
    }

    /// <summary>
    /// Removes every block of the stage, one at a time with a 0.1 s gap. The score is updated on
    /// every second counted block: seven usable blocks give updates at counts 2, 4 and 6. The combo
    /// is not paused here.
    /// </summary>
    IEnumerator EnumeratorClearAllBlocksOfStage( GameObject CbObj, string sFuncName )
    {
        m_isPause = true;
        Dictionary<string, BlockData> StageBlocks = m_Stage.GetBlocksOfStage();
        if(StageBlocks != null){
            // Unselect leaves m_objSelect2 null, and only m_objSelect1 is set below, so
            // OnUpdateScore shows no combo text during this clear.
            Unselect();
            int iCount = 0;
            BlockData block1 = null;
            foreach(KeyValuePair<string,BlockData> kvp in StageBlocks)
            {
                block1 = m_Stage.GetBlockData(kvp.Key);
                // Entries without data or object are skipped and are not counted toward the
                // every-second-block score.
                if(block1 == null || null == block1.m_Obj){
                    continue;
                }
                iCount++;
                
                m_objSelect1 = block1.m_Obj;
                int iBlockType = block1.m_iType;

                // remove block data in stage
                m_Stage.Remove(kvp.Key);

                // update socre
                if(iCount % 2 == 0){
                    OnUpdateScore((int)eScoreType.ClearStage,iBlockType);
                }
                
                // action
                m_objSelect1.GetComponent<BlockAni>().Play(eBlockAni.Succ1_Item);
                
                m_objSelect1 = null;

                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return new WaitForSeconds(1.0f);
        if(CbObj != null){
            CbObj.SendMessage(sFuncName, SendMessageOptions.DontRequireReceiver);
        }
        m_isPause = false;
    }

    /// <summary>
    /// A first tap selects a block. Tapping the same cell again cancels it, and a tap on another
    /// cell becomes the second selection. Once both are set, later taps are ignored until
    /// ProcessAction clears them.
    /// </summary>
    void ProcessSelectBlockObject( Transform objBlock ){
        if(m_objSelect1 == null){
            m_objSelect1 = objBlock.gameObject;
            Scene.m_SoundEffectObj1.PlayTouch();
    
            // action
            m_objSelect1.GetComponent<BlockAni>().Play(eBlockAni.Click1);
            
            // A block's parent name is its cell key in m_Stage, used for GetBlockData and Remove.
            m_Stage.m_LastBlockPos1 = m_objSelect1.transform.parent.name;
            m_Stage.m_LastBlockPos2 = string.Empty;
        }else if(null == m_objSelect2){
            // The cells are compared by parent name, so the same cell cancels the selection and
            // plays no second-touch sound.
            if(objBlock.parent.name == m_objSelect1.transform.parent.name){
                Scene.m_SoundEffectObj1.PlayTouch();
                m_objSelect1.GetComponent<BlockAni>().Play(eBlockAni.Idle);

                m_objSelect2 = null;
                m_objSelect1 = null;
                m_Stage.m_LastBlockPos1 = string.Empty;
                m_Stage.m_LastBlockPos2 = string.Empty;
            }else{
                m_objSelect2 = objBlock.gameObject;
                m_Stage.m_LastBlockPos2 = m_objSelect2.transform.parent.name;
                Scene.m_SoundEffectObj2.PlayTouch();
            }
        }
    }

    /// <summary>
    /// Every branch returns true, so Update calls CheckGameFinish after each two-block attempt.
    /// </summary>
    bool ProcessAction(){

        BlockData data1 = m_Stage.GetBlockData(m_objSelect1.transform.parent.name);
        BlockData data2 = m_Stage.GetBlockData(m_objSelect2.transform.parent.name);

        // With either block's data missing, both blocks go back to idle and the selection is
        // cleared without scoring.
        if(data1 == null || data2 == null){
            Util.Log("error: block data is null");
            // action
            m_objSelect1.GetComponent<BlockAni>().Play(eBlockAni.Idle);
            m_objSelect2.GetComponent<BlockAni>().Play(eBlockAni.Idle);
            
            m_objSelect1 = null;
            m_objSelect2 = null;

            m_Stage.m_LastBlockPos1 = string.Empty;
            m_Stage.m_LastBlockPos2 = string.Empty;
            return true;
        }


        if(data1.m_iType == data2.m_iType){

            Scene.m_SoundEffectObj1.PlaySucess();
            int iBlockType = data1.m_iType;

            // remove block data in stage
            m_Stage.Remove(m_objSelect1.transform.parent.name);
            m_Stage.Remove(m_objSelect2.transform.parent.name);

            // update socre
            int iCombos = OnUpdateScore((int)eScoreType.Normal,iBlockType);
            
            // action
            BlockAni AniObj1 = m_objSelect1.GetComponent<BlockAni>();
            BlockAni AniObj2 = m_objSelect2.GetComponent<BlockAni>();
            // More than three combos add the bonus particle to both blocks.
            if(iCombos > 3){
                AniObj1.SetBonuseParticle(true);
                AniObj2.SetBonuseParticle(true);
            }
            AniObj1.Play(eBlockAni.Succ1);
            AniObj2.Play(eBlockAni.Succ2);
            
            m_objSelect1 = null;
            m_objSelect2 = null;

            m_Stage.m_LastBlockPos1 = string.Empty;
            m_Stage.m_LastBlockPos2 = string.Empty;

            return true;
        }else{
            Util.Log("block is different type1 = {0}, type2 = {1}",data1.m_iType,data2.m_iType);

            // action
            m_objSelect1.GetComponent<BlockAni>().Play(eBlockAni.Fail1);
            m_objSelect2.GetComponent<BlockAni>().Play(eBlockAni.Fail2);
            // On a mismatch, the second block becomes the new first selection. Example: tap A
            // (type 1), then B (type 2); both play a fail animation, and B stays selected, so the
            // next tap pairs with B.
            m_objSelect1 = m_objSelect2;
            m_objSelect2 = null;
            m_Stage.m_LastBlockPos1 = m_objSelect1.transform.parent.name;
            m_Stage.m_LastBlockPos2 = string.Empty;
            return true;                
        }
    }

    void CheckGameFinish(){

        // check finish? next stage? end?
        m_PlayWnd.OnCheckGameFinish();
    }

    /// <summary>
    /// Input is read only when the game is not paused, a stage is set and no modal window is open.
    /// Only a single touch in its Began phase is used.
    /// </summary>
    void Update()
    {
        if(m_isPause){
            return;
        }

        if( null == m_Stage || m_WindowMgr.hasModalWindow()){
            return;
        }

        if( Input.touchCount == 1 )
        {
            if( Input.GetTouch(0).phase == TouchPhase.Began )
            {
                Ray ray = Camera.main.ScreenPointToRay( Input.GetTouch(0).position );
                RaycastHit hit;
                // The ray reaches 50 units. The hit's parent name identifies the block's cell.
                if( Physics.Raycast( ray, out hit, 50) )
                {
                    // Blocks the stage reports as pinched in cannot be selected.
                    if(m_Stage.isPinchInBlock(hit.transform.parent.name)){
                        return;
                    }

                    ProcessSelectBlockObject(hit.transform);

                    if(m_objSelect1 != null && m_objSelect2 != null){

                        if(ProcessAction()){

                            CheckGameFinish();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// iType (eScoreType) tells the play window which clear caused the score: Normal is a manual
    /// pair, ClearStage a clear-all step, Bomb a random clear. Example: with 4 combos, the score
    /// rises by 5 + 5*4 = 25 and gold by 1, plus a bonus for the gold blocks of eBonusBlockID.
    /// </summary>
    private int OnUpdateScore( int iType, int iBlockType)
    {
        // Score System
        PlayerInfo.m_Score += (int)eGoods.BlockClearPoint;
		// Every clear adds the base point and gold. The combo count then adds BlockClearPoint once
		// per combo.
		PlayerInfo.m_GainGolds += (int)eGoods.BlockClearGold;
        int iCombos = m_PlayWnd.GetCombos();
        // PlayerInfo.m_Combos keeps the highest combo reached.
        if(PlayerInfo.m_Combos < iCombos){
            PlayerInfo.m_Combos = iCombos;
        }
        PlayerInfo.m_Score += (int)eGoods.BlockClearPoint * iCombos;

        // Only the three gold bonus block types add extra gold; any other type adds none.
        switch(iBlockType){
        case (int)eBonusBlockID.Gold2:
            PlayerInfo.m_GainGolds += (int)eGoods.Gold2;
            break;
        case (int)eBonusBlockID.Gold5:
            PlayerInfo.m_GainGolds += (int)eGoods.Gold5;
            break;
        case (int)eBonusBlockID.Gold10:
            PlayerInfo.m_GainGolds += (int)eGoods.Gold10;
            break;
        }

        // Combo On/Off
        if(3 <= iCombos)
        {
            // Needs a second selected block to place the text, so clear-all updates never show it.
            if(null != m_objSelect2)
            {
                GameObject  tComboTextObj = Scene.m_ObjectManager.GetTextObj();
                NPanel tTextPanel = tComboTextObj.GetComponent<NPanel>();
                tTextPanel.SetWorldToScreenPoint( m_objSelect2.transform.position );

                tComboTextObj.GetComponent<MoveAni>().Move();
                if(iCombos < 6){
                    tTextPanel.normalBackground = NTool.LoadTexture2D("Img/Icon_Good01");
                }else if(6 <= iCombos && iCombos < 9){
                    tTextPanel.normalBackground = NTool.LoadTexture2D("Img/Icon_Cool01");
                }else if(9 <= iCombos){
                    tTextPanel.normalBackground = NTool.LoadTexture2D("Img/Icon_Amazing01");
                }
            }
        }
        // The window gets the score type and combo count. The count is also returned so callers
        // can choose the bonus particle.
        m_PlayWnd.OnUpdateScore(iType,iCombos);

        return iCombos;
    }

    /// <summary>
    /// Returns an item ID from 1 to m_ItemName.Length (21). A rolled value of 0 or less, or above
    /// 21, is logged and gives -1.
    /// </summary>
    public int GetStageItem(){
        int index = RandomInfo.Rand(m_ItemRandType);

        if(index <= 0 || index > m_ItemName.Length){
            Util.Log("item id is invaid, randtype {0}, item {1}",m_ItemRandType, index);
            return -1;
        }

        return index;
    }

    /// <summary>
    /// Expects an ID from 1 to 21, as GetStageItem returns. The item appears at one of the two
    /// selected blocks, picked at random. If that block is null it uses the other, and if both are
    /// null the panel keeps its position.
    /// </summary>
    public void InstantiateItem(int ItemID)
    {
        GameObject ItemObj = Scene.m_ObjectManager.GetItemObj();
        ItemObj.name = m_ItemName[ItemID - 1];

        ItemEffectAni ItemAniObj = ItemObj.GetComponent<ItemEffectAni>();
        ItemAniObj.m_Game = this;
        ItemAniObj.m_PlayWnd = m_PlayWnd;

        NPanel ItemPanel = ItemObj.GetComponent<NPanel>();
        ItemPanel.normalBackground = NTool.LoadTexture2D(string.Format("Img/{0}",m_ItemName[ItemID - 1]));
        ItemAniObj.m_ItemID = ItemID;
        // The integer Range(0,2) returns 0 or 1, an even choice.
        if(UnityEngine.Random.Range(0,2) == 0)
        {
            if(m_objSelect1 != null){
                ItemPanel.SetWorldToScreenPoint( m_objSelect1.transform.position );
            }else if(m_objSelect2 != null){
                ItemPanel.SetWorldToScreenPoint( m_objSelect2.transform.position );
            }
        }else{
            if(m_objSelect2 != null){
                ItemPanel.SetWorldToScreenPoint( m_objSelect2.transform.position );
            }else if(m_objSelect1 != null){
                ItemPanel.SetWorldToScreenPoint( m_objSelect1.transform.position );
            }
        }

        ItemAniObj.Play();
    }

    /// <summary>
    /// Returns without firing unless both blocks are still selected, so callers must run before the
    /// selections are cleared.
    /// </summary>
    public void InstantiateWeapon(int iType, int iCombos)
    {
        if(null == m_objSelect1 || null == m_objSelect2)
        {
            return;
        }


        // The boss character is looked up once under the play window and then cached.
        if(null == m_BossChar){
            m_BossChar = m_PlayWnd.transform.FindChild("CharArea/Char").gameObject;
        }
        
        GameObject WeaponObj = Scene.m_ObjectManager.GetWeaponObj();
        WeaponEffectAni WeaponAniObj = WeaponObj.GetComponent<WeaponEffectAni>();
        NSprite WeaponSprite = WeaponObj.GetComponent<NSprite>();
        WeaponData WeaponDataObj = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint);
        WeaponSprite.m_Sprites[0] = NTool.LoadTexture2D(string.Format("Img/{0}",WeaponDataObj.sWeaponIcon));
        // The shot starts at the second block's screen rect, with x and y each reduced by 28.
        Rect tFromPos = WeaponObj.GetComponent<NSprite>().WorldToScreenPoint( m_objSelect2.transform.position );
        tFromPos.x -= 28f;
        tFromPos.y -= 28f;
        
        eWeaponCondition eCondition = eWeaponCondition.None;
        // Attack is negative damage: an attack point of 10 gives -10.
        int attack = -1 * PlayerInfo.m_AttackPoint;

        // Only the first matching condition applies, in this order: Dead if this shot empties HP,
        // then NoMore if the stage is empty, then Refresh. Each of them pauses input and the
        // timer.
        if( m_PlayWnd.GetHp() + attack <= 0 ){
            eCondition = eWeaponCondition.Dead;
            SetPause(true);
            m_PlayWnd.PauseTimer();
        }else if(m_Stage.Count() <= 0){
            eCondition = eWeaponCondition.NoMore;
            SetPause(true);
            m_PlayWnd.PauseTimer();
        }else if(m_Stage.isRefresh()){
            eCondition = eWeaponCondition.Refresh;
            SetPause(true);
            m_PlayWnd.PauseTimer();
        }

        GameObject AttackObj = Scene.m_ObjectManager.GetComboObj();
        AttackObj.GetComponent<NPanel>().SetWorldToScreenPoint( m_objSelect2.transform.position );
        AttackObj.GetComponent<MoveAni>().Move();

        Number AttIcon = (Number) NTool.GetChildComponent(AttackObj, "Attack");
        AttIcon.SetValue(attack);
        AttIcon.show = true;
        
        NPanel ComboIcon = (NPanel) NTool.GetChildComponent(AttackObj, "Combo");
        ComboIcon.show = false;

        NPanel BombIcon = (NPanel) NTool.GetChildComponent(AttackObj, "Bomb");
        BombIcon.show = false;
        if(iType == (int)eScoreType.Bomb){
            BombIcon.show = true;
        }

        // With no combo, the single shot is marked last. Otherwise it is not, and the coroutine
        // fires the combo shots and marks its final one last.
        bool bLast = false;
        if(0 == iCombos){
            bLast = true;
            WeaponAniObj.Fire(tFromPos, m_BossChar, eCondition, attack, bLast);
        }else{

            ComboIcon.show = true;
            WeaponAniObj.Fire(tFromPos, m_BossChar, eCondition, attack, bLast);
            if(1 == iCombos){
                ComboIcon.normalBackground = NTool.LoadTexture2D("Img/Num/Att/Icon_Combo01");
            }else{
                ComboIcon.normalBackground = NTool.LoadTexture2D("Img/Num/Att/Icon_Combo02");
            }

            // Combo shots are capped by the weapon: seven combos with a limit of three fire three
            // extra shots.
            if(iCombos > WeaponDataObj.iCombos){
                iCombos = WeaponDataObj.iCombos;
            }
            StartCoroutine( EnumeratorInstantiateWeapon(tFromPos, iCombos));
        }

    }

    /// <summary>
    /// Fires iCombos extra shots, each 0.2 s after the one before. The Dead test counts the first
    /// shot plus all iCombos: with attack -10 and two combos, a shot is marked Dead when HP is 30
    /// or less. These conditions pause only the timer, not input.
    /// </summary>
    IEnumerator EnumeratorInstantiateWeapon(Rect tPos, int iCombos)
    {
        for(int i = 0; i < iCombos; i++){
            yield return new WaitForSeconds(0.2f);
            eWeaponCondition eCondition = eWeaponCondition.None;
            int attack = -1 * PlayerInfo.m_AttackPoint;
            
            GameObject WeaponObj = Scene.m_ObjectManager.GetWeaponObj();
            WeaponObj.name = "weapon";
            WeaponEffectAni WeaponAniObj = WeaponObj.GetComponent<WeaponEffectAni>();
            NSprite WeaponSprite = WeaponObj.GetComponent<NSprite>();
            WeaponData WeaponDataObj = WeaponInfo.GetWeaponData(PlayerInfo.m_AttackPoint);
            WeaponSprite.m_Sprites[0] = NTool.LoadTexture2D(string.Format("Img/{0}",WeaponDataObj.sWeaponIcon));
            
            if( m_PlayWnd.GetHp() + (attack*(iCombos+1))  <= 0 ){
                eCondition = eWeaponCondition.Dead;
                m_PlayWnd.PauseTimer();
            }else if(m_Stage.Count() <= 0){
                eCondition = eWeaponCondition.NoMore;
                m_PlayWnd.PauseTimer();
            }else if(m_Stage.isRefresh()){
                eCondition = eWeaponCondition.Refresh;
                m_PlayWnd.PauseTimer();
            }

            bool bLast = false;
            if(i + 1 == iCombos){
                bLast = true;
            }
            WeaponAniObj.Fire(tPos, m_BossChar, eCondition, attack, bLast);
        }
    }

    /// <summary>
    /// Clears the pause and the selections without returning the blocks to idle, unlike Unselect.
    /// </summary>
    public void Reset(){
        m_isPause = false;
        
        m_objSelect1 = null;
        m_objSelect2 = null;
    }


    /// <summary>
    /// Puts any selected block back to its idle animation before clearing both selections.
    /// </summary>
    public void Unselect(){
        if(m_objSelect1 != null){
            m_objSelect1.GetComponent<BlockAni>().Play(eBlockAni.Idle);
        }

        if(m_objSelect2 != null){
            m_objSelect2.GetComponent<BlockAni>().Play(eBlockAni.Idle);
        }

        m_objSelect1 = null;
        m_objSelect2 = null;
    }

}

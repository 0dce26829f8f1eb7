/*
 * Builds and reshuffles the block layout of a stage and counts which block types can be picked.
 * GenerateStage, GenerateBonus and SurffleStage reset the dealing state and start a coroutine.
 * That coroutine registers slots through SetStageData and runs EnumeratorCreateStage, which calls
 * OnLayout slot by slot. It then passes m_StageLayout to SwapStageData, so later removals notify
 * through the overrides. OnLayout creates and parents each block object, and the OnRemoved,
 * OnSelectable and OnUnselectable overrides keep m_SelectableDic counting free blocks per type.
 * Scene.m_StageLoading stays true while a build runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Stage : StageAnalyze
{
    /// <summary>
    /// Block type to the number of free blocks of that type. A type is removed instead of reaching
    /// zero, so Count is the number of distinct free types.
    /// </summary>
    private Dictionary<int, int> m_SelectableDic = new Dictionary<int, int>(); // 선택가능 블럭 갯수
    private Dictionary<int, int> m_RemainBlocks;
    private Transform m_StageTransformObj;
    /// <summary>
    /// 0 when the next block starts a pair, 1 when it completes one; both blocks of a pair get the
    /// same m_iBlockID.
    /// </summary>
    private int m_iPair;
    private int m_iBlockID;
    private int m_iRange;
    private bool m_Refresh; // 셔플로 생성될때 true
    private bool m_Bonus;   // 보너스 껍질맵

    /// <summary>
    /// Every laid-out block by position. After SwapStageData the base class holds this same
    /// dictionary, so its Remove deletes from here too.
    /// </summary>
    private Dictionary<string, BlockData> m_StageLayout = new Dictionary<string, BlockData>();

    public string m_LastBlockPos1;
    public string m_LastBlockPos2;

    /// <summary>
    /// Must follow Reset, as StageLoader.Refresh does. After SwapStageData the base data and
    /// m_StageLayout are one dictionary, and without the new instance Reset creates, OnLayout would
    /// Add keys that SetStageData already put there.
    /// </summary>
    public void SurffleStage(Transform StageTransformObj, StageAni StageAniObj) {
        m_StageTransformObj = StageTransformObj;
        m_iBlockID = 0;
        m_iPair = 0;
        m_Refresh = true;
        m_Bonus = false;
        m_RemainBlocks = null;
        m_StageLayout.Clear();
        m_SelectableDic.Clear();
        StartCoroutine(EnumeratorSurffleStage(StageAniObj));
    }
    private IEnumerator EnumeratorSurffleStage(StageAni StageAniObj) {
        Scene.m_StageLoading = true;
        yield return new WaitForSeconds(1.0f);
        int iRemainCount = 0;
        List<string> Positions = new List<string>();
        // 남은 블럭 수집하기
        m_RemainBlocks = new Dictionary<int, int>();
        foreach (Transform stage in m_StageTransformObj) {
            Positions.Add(stage.name);
            for (int i = 0; i < stage.childCount; ++i) {
                Transform block = stage.GetChild(i);
                // Only numerically named children are blocks, so "007" counts as type 7; other
                // children are destroyed without being counted. Blocks on m_LastBlockPos1 or
                // m_LastBlockPos2 hit the continue before Destroy, so they stay in place and are
                // not counted.
                if(block != null && NTool.IsNumeric(block.name)) {
                    if( stage.name==m_LastBlockPos1 || stage.name==m_LastBlockPos2) continue;
                    iRemainCount++;
                    int iBlockType = int.Parse(block.name);
                    if(m_RemainBlocks.ContainsKey(iBlockType)==false) {
                        m_RemainBlocks.Add(iBlockType,1);
                    }
                    else {
                        m_RemainBlocks[iBlockType]++;
                    }
                }
                Destroy(block.gameObject);
                yield return new WaitForEndOfFrame();
            }
        }
        // Slots are filled in pairs, so an odd count takes one more slot: 5 remaining blocks use 6
        // slots.
        if( (iRemainCount%2)!=0 ) iRemainCount++; // 짝수로 변환
        // With two or fewer, one slot comes from the first half of Positions and one from index
        // Count/2+1 on; for 10 positions, one from 0 to 4 and one from 6 to 9.
        if( iRemainCount <= 2) {
            int idx = Random.Range(0, Positions.Count/2);
            SetStageData(Positions[idx]);
            idx = Random.Range(Positions.Count/2+1, Positions.Count);
            SetStageData(Positions[idx]);
            iRemainCount = 0;
        }
        else {
            // 최상위 레이아웃 생성
            while (iRemainCount > 0) {
                int idx = Random.Range(0, Positions.Count);
                SetStageData(Positions[idx]);
                // Removing each pick keeps a slot from being chosen twice.
                Positions.RemoveAt(idx);
                iRemainCount--;
                yield return new WaitForEndOfFrame();
            }
        }
        // 남은 블럭 다시 배치하기
        yield return StartCoroutine(EnumeratorCreateStage());
        // 스테이지 데이타를 최신으로 갱신
        SwapStageData(m_StageLayout);

        if (m_StageTransformObj.GetComponent<Animation>() != null) {
            m_StageTransformObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            StageAniObj.Play();
        }
        else {
            m_StageTransformObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        Scene.m_StageLoading = false;
        // DontRequireReceiver means no error when nothing handles the message.
        Scene.m_PlayWnd.gameObject.SendMessage("OnStageRefreshed", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Each pair gets a random type from 1 to iRange.
    /// </summary>
    public void GenerateStage(Transform StageTransformObj, StageAni StageAniObj, int iRange) {
        m_StageTransformObj = StageTransformObj;
        m_iBlockID = 0;
        m_iPair = 0;
        m_iRange = iRange;
        m_Refresh = false;
        m_Bonus = false;
        StartCoroutine(EnumeratorGenerateStage(StageAniObj));
    }

    public void GenerateBonus(Transform StageTransformObj, StageAni StageAniObj) {
        m_StageTransformObj = StageTransformObj;
        m_iBlockID = 0;
        m_iPair = 0;
        m_iRange = 0;
        m_Refresh = false;
        m_Bonus = true;
        StartCoroutine(EnumeratorGenerateStage(StageAniObj));
    }


    IEnumerator EnumeratorGenerateStage(StageAni StageAniObj) {
        Scene.m_StageLoading = true;
        while (m_StageTransformObj==null) {
            yield return new WaitForEndOfFrame();
        }
        foreach (Transform stage in m_StageTransformObj) {
            SetStageData(stage.name);
            yield return new WaitForEndOfFrame();
        }
        // 최상위 레이아웃 생성
        yield return StartCoroutine(EnumeratorCreateStage());
        // 스테이지 데이타를 최신으로 갱신
        SwapStageData(m_StageLayout);

        if (m_StageTransformObj.GetComponent<Animation>() != null) {
            m_StageTransformObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            StageAniObj.Play();
        }
        else {
            m_StageTransformObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        Scene.m_StageLoading = false;
        Scene.m_PlayWnd.gameObject.SendMessage("OnStageLoaded", SendMessageOptions.DontRequireReceiver);
    }

    public int Count() {
        return m_StageLayout.Count;
     }

    /// <summary>
    /// Returns at most four types, since the loop stops right after the fourth is added; null when
    /// nothing is free.
    /// </summary>
    public List<int> GetSelectableBlockType() {
        if (m_SelectableDic.Count == 0) {
            return null;
        }
        List<int> PairableBlocks = new List<int>();
        foreach (KeyValuePair<int, int> oKeyValue in m_SelectableDic) {
            PairableBlocks.Add(oKeyValue.Key);
            if(PairableBlocks.Count>3) {
                break;
            }
        }
        return PairableBlocks;
    }

    /// <summary>
    /// True when no type has two free blocks, so no pair can be taken; an empty dictionary also
    /// gives true.
    /// </summary>
    public bool isRefresh() {
        foreach (KeyValuePair<int, int> oKeyValue in m_SelectableDic) {
            if (oKeyValue.Value >= 2) return false;
        }
        return true;
    }

    /// <summary>
    /// True only when exactly one type is free with at most one block; two types with one block
    /// each give false.
    /// </summary>
    public bool isGameOver() {
        if (m_SelectableDic.Count == 1) {
            foreach (KeyValuePair<int, int> oKeyValue in m_SelectableDic) {
                if (oKeyValue.Value <= 1) return true;
            }
        }
        return false;
    }
    public bool isPinchInBlock(string sPos) {
        return StageMath.isPinchInBlock(m_StageLayout, sPos);
    }

    private void IncreaseSelectableCount(BlockData data) {
        if (data.m_iType == 0) return;
        if (m_SelectableDic.ContainsKey(data.m_iType)) {
            m_SelectableDic[data.m_iType]++;
        }
        else {
            m_SelectableDic.Add(data.m_iType, 1);
        }
    }
    private void DecreaseSelectableCount(BlockData data) {
        if (data.m_iType == 0) return;
        if ( m_SelectableDic.ContainsKey(data.m_iType)) {
            if ((m_SelectableDic[data.m_iType] - 1) <= 0) m_SelectableDic.Remove(data.m_iType);
            else m_SelectableDic[data.m_iType]--;
        }
    }
    /// <summary>
    /// Called once per slot in the order slots were freed, so consecutive calls form pairs through
    /// m_iPair. Depth 0 blocks are the ones free in the full layout and are counted; deeper ones
    /// start unselectable and disabled.
    /// </summary>
    public override void OnLayout(int iDepth, string sPos, BlockData data) {
        GameObject block = null;
        Transform parent = null;
        if(m_Bonus==false) {
            if (m_Refresh)
                block = StageMath.CreateBlockObj(ref m_RemainBlocks, ref m_iBlockID, ref m_iPair);
            else
                block = StageMath.CreateBlockObj(m_iRange, ref m_iBlockID, ref m_iPair);
        }
        else {
             block = StageMath.CreateItemObj(ref m_iBlockID, ref m_iPair);
        }
        parent = m_StageTransformObj.FindChild(sPos);
        block.transform.parent = parent;
        block.transform.localPosition = Vector3.zero;
        // dust particle
        bool Effect = false;
        // Integer Random.Range excludes its upper bound, so dust shows on about one block in three
        // on depths 0 and 1, and one in six deeper.
        if (iDepth < 2) {
            if (Random.Range(0, 3) == 1) Effect = true;
        }
        else {
            if (Random.Range(0, 6) == 1) Effect = true;
        }
        if (Effect) {
            GameObject dust = Scene.m_ObjectManager.GetDustParticleObj();
            dust.transform.parent = parent;
            dust.transform.localPosition = Vector3.zero;
            dust.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            dust.transform.Translate(0, 1.0f, 0);
            dust.GetComponent<ParticleSystem>().Play();
        }
        data.m_Obj = block;
        data.m_iType = m_iBlockID;
        m_StageLayout.Add(sPos, data);
        if (iDepth == 0) {
            IncreaseSelectableCount(data);
        }
        else {
            data.m_bSelectable = false;
            data.m_Obj.GetComponent<BlockAni>().SetDiableColor();
        }
    }
    /// <summary>
    /// These overrides only run after SwapStageData, when the base class notifies instead of
    /// collecting.
    /// </summary>
    public override void OnRemoved(string sPos, BlockData data) {
        DecreaseSelectableCount(data);
    }
    public override void OnUnselectable(string sPos, BlockData data) {
        DecreaseSelectableCount(data);
    }
    public override void OnSelectable(string sPos, BlockData data) {
        IncreaseSelectableCount(data);
        if( data.m_Obj!=null) { 
            data.m_Obj.GetComponent<BlockAni>().SetEnableColor();
        }
    }
    /// <summary>
    /// Clears the base data, which may be the same dictionary as m_StageLayout, then gives
    /// m_StageLayout a new instance.
    /// </summary>
    public void Reset() {
        Clear();
        m_SelectableDic.Clear();
        m_StageLayout = new Dictionary<string, BlockData>();
    }
    /// <summary>
    /// Null when the layout is empty; otherwise a new dictionary holding the same BlockData objects
    /// of that type.
    /// </summary>
    public Dictionary<string, BlockData> GetBlocksOfType(int iType) {
        Dictionary<string, BlockData> PairableBlocks = null;
        if (m_StageLayout.Count > 0) {
            PairableBlocks = new Dictionary<string, BlockData>();
        }
        foreach (KeyValuePair<string, BlockData> oKeyValue in m_StageLayout) {
            if (oKeyValue.Value.m_iType == iType) {
                PairableBlocks.Add(oKeyValue.Key, oKeyValue.Value);
            }
        }
        return PairableBlocks;
    }

    /// <summary>
    /// A new dictionary with the same BlockData objects; null when the layout is empty.
    /// </summary>
    public Dictionary<string, BlockData> GetBlocksOfStage() {
        Dictionary<string, BlockData> StageBlocks = null;
        if (m_StageLayout.Count > 0) {
            StageBlocks = new Dictionary<string, BlockData>();
        }
        foreach (KeyValuePair<string, BlockData> oKeyValue in m_StageLayout) {
            StageBlocks.Add(oKeyValue.Key, oKeyValue.Value);
        }
        return StageBlocks;
    }
}

/// <summary>
/// One slot; m_iType stays 0 until a block is dealt into it.
/// </summary>
public class BlockData
{
    public bool m_bSelectable;
    public GameObject m_Obj;
    public int m_iType;
    public int m_iFloor;
    public int m_iRow;
    public int m_iCol;
}

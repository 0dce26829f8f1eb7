/*
 * Decides which slots of a layered layout are free and reports changes. Positions are
 * "floor-row-col" strings; SetStageData adds a slot and rechecks it and its neighbours, and Remove
 * deletes one and rechecks its neighbours. While m_Updated is true, newly free slots are only
 * collected in m_Selectables, which EnumeratorCreateStage consumes round by round. After
 * SwapStageData sets it false, the same rechecks call the virtual OnSelectable and OnUnselectable
 * hooks instead, and only when a slot's flag changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageAnalyze : MonoBehaviour {
    private bool m_Updated;
    private Dictionary<string, BlockData> m_StageData = new Dictionary<string, BlockData>();
    private Dictionary<string, BlockData> m_Selectables = new Dictionary<string, BlockData>();
   
    public virtual void OnLayout(int iDepth, string sPos, BlockData data) {}
    public virtual void OnRemoved(string sPos, BlockData data) { }
    public virtual void OnSelectable(string sPos, BlockData data) { }
    public virtual void OnUnselectable(string sPos, BlockData data) { }

    /// <summary>
    /// Keeps the given dictionary itself, not a copy, so later Remove calls change the caller's
    /// layout.
    /// </summary>
    public void SwapStageData(Dictionary<string, BlockData> Layout) {
        m_StageData = Layout;
        m_Updated = false;
    }
    /// <summary>
    /// New slots start with type 0 and not free, and a position already present returns false.
    /// Adding a slot can cover slots on the next floor number or close a neighbour's side, so
    /// neighbours are rechecked.
    /// </summary>
    public bool SetStageData(string sPos) {
        if (m_StageData.ContainsKey(sPos)) {
            return false;
        }
        m_Updated = true;
        int iFloor = 0, iRow = 0, iCol = 0;
        StageMath.ConvertPos(sPos, ref iFloor, ref iRow, ref iCol);

        BlockData data = new BlockData();
        data.m_bSelectable = false;
        data.m_iFloor = iFloor;
        data.m_iRow = iRow;
        data.m_iCol = iCol;
        data.m_iType = 0;
        m_StageData.Add(sPos, data);

        if (StageMath.isPinchInBlock(m_StageData, sPos)==false)
            AddSelectable(sPos, null);
        else
            RemoveSelectable(sPos, null);

        UpdateLeftRight(iFloor, iRow, iCol);    // 항상 갱신한다 추가, 삭제 가능성 있음
        UpdateUpDown(iFloor, iRow, iCol);       // 항상 갱신한다.

        return true;
    }

    /// <summary>
    /// Rechecks same-floor slots two columns away in the row above, the same row and the row below:
    /// for 2-5-8, columns 6 and 10 in rows 4 to 6. Floor, row or column at or below zero is
    /// skipped, and positions with no slot are ignored.
    /// </summary>
    private void UpdateLeftRight(int iFloor, int iRow, int iCol) {
        int[] iRows =
        {
            iRow - 1, iRow, iRow + 1
        };
        int[] iCols =
        {
            iCol - 2, iCol + 2
        };
        for (int i = 0; i < 3; ++i) {
            if (iFloor <= 0 || iRows[i] <=0) continue;
            for (int j = 0; j < 2; j++) {
                if (iCols[j] <= 0) continue;
                string sPos = string.Format("{0}-{1}-{2}", iFloor, iRows[i], iCols[j]);
                if (StageMath.isPinchInBlock(m_StageData, sPos)) {
                    RemoveSelectable(sPos, null);
                } else {
                    AddSelectable(sPos, null);
                }
            }
        }
    }

    private void UpdateLeftRight(string sPos) {
        int iFloor=0, iRow=0, iCol=0;
        StageMath.ConvertPos(sPos, ref iFloor, ref iRow, ref iCol);
        UpdateLeftRight(iFloor, iRow, iCol);
    }

    /// <summary>
    /// Rechecks the 3 by 3 area on the floor numbers one less and one more. The lower floor number
    /// is skipped unless it is above zero, and so are negative rows and columns at or below zero.
    /// </summary>
    private void UpdateUpDown(int iFloor, int iRow, int iCol)
    {
        int[] iRows = {iRow - 1, iRow, iRow + 1};
        int[] iCols =  {iCol - 1, iCol, iCol + 1};
        for (int i = 0; i < 3; i++)
        {
            if (iRows[i] < 0) continue;
            for (int j = 0; j < 3; j++) {
                if( (iFloor-1)>0 && iCols[j]>0) {
                    string sPos = string.Format("{0}-{1}-{2}", (iFloor - 1), iRows[i], iCols[j]);
                    if (StageMath.isPinchInBlock(m_StageData, sPos)==true)
                    {

                        RemoveSelectable(sPos, null);
                    }
                    else {
                        AddSelectable(sPos, null);
                    }
                }
                if ((iFloor+1) > 0 && iCols[j] >0) {
                    string sPos = string.Format("{0}-{1}-{2}", (iFloor + 1), iRows[i], iCols[j]);
                    if (StageMath.isPinchInBlock(m_StageData, sPos)==true)
                    {
                        RemoveSelectable(sPos, null);
                    }
                    else {
                        AddSelectable(sPos, null);
                    }
                }
            }
        }
    }
    private void UpdateUpDown(string sPos) {
        int iFloor = 0, iRow = 0, iCol = 0;
        StageMath.ConvertPos(sPos, ref iFloor, ref iRow, ref iCol);
        UpdateUpDown(iFloor, iRow, iCol);
    }

    /// <summary>
    /// While building, records the slot in m_Selectables; afterwards fires OnSelectable, but only
    /// on a change from not free to free. The flag is set either way.
    /// </summary>
    private void AddSelectable(string sPos, BlockData data) {
        if(data==null)
            data = GetBlockData(sPos);
        if (data != null)
        {
            if (data.m_bSelectable == false)
            {
                if (m_Updated)
                {
                    if (m_Selectables.ContainsKey(sPos) == false)
                        m_Selectables.Add(sPos, data);
                }
                else {
                    OnSelectable(sPos, data);
                }
            }
            data.m_bSelectable = true;
        }
    }
    private void RemoveSelectable(string sPos, BlockData data) {
        if (data == null)
            data = GetBlockData(sPos);
        if (data != null)
        {
            if (data.m_bSelectable == true)
            {
                if (m_Updated)
                {
                    if (m_Selectables.ContainsKey(sPos) == true)
                        m_Selectables.Remove(sPos);
                }
                else {
                    OnUnselectable(sPos, data);
                }
            }
            data.m_bSelectable = false;
        }
    }

    /// <summary>
    /// Peels the layout: each round snapshots the free slots and lays them out in random order, and
    /// each removal may free slots for the next round. iDepth counts rounds, and the loop ends when
    /// a round finds none.
    /// </summary>
    public IEnumerator EnumeratorCreateStage() {
        m_Updated = true;
        float fDelay = 0.2f;
        int iDepth = 0;
        bool bLoop = true;
        while (bLoop) {
            List<string> Selectables = GetSelectableData();
            if (Selectables != null) {
                while (Selectables.Count > 0) {
                    int idx = Random.Range(0, Selectables.Count);
                    string sPos = Selectables[idx];
                    if( m_StageData.ContainsKey(sPos) ) {
                        OnLayout(iDepth, sPos, m_StageData[sPos]);
                        RemoveAndDontNotify(sPos);
                    }
                    Selectables.RemoveAt(idx);
                    // Waits 0.2, 0.15 and 0.1 seconds, then 0.05 for every later block; fDelay is
                    // not reset between rounds.
                    yield return new WaitForSeconds(fDelay);
                    fDelay -= 0.05f;
                    if (fDelay < 0.05f) fDelay = 0.05f;
                }
            }
            else {
                bLoop = false;
            }
            iDepth++;
        }
        m_Selectables.Clear();
        m_StageData.Clear();
    }

    /// <summary>
    /// A key snapshot, so m_Selectables can change while the caller walks it; null when empty.
    /// </summary>
    private List<string> GetSelectableData() {
        if( m_Selectables.Keys.Count>0) {
            List<string> Selectables = new List<string>();
            foreach (KeyValuePair<string, BlockData> oKeyValue in m_Selectables)
            {
                Selectables.Add(oKeyValue.Key);
            }
            return Selectables;
        }
        return null;
    }

    /// <summary>
    /// Play-time removal: OnRemoved sees the slot before it leaves the data, then neighbours are
    /// rechecked with notifications.
    /// </summary>
    public void Remove(string sPos) {
        if(m_StageData.ContainsKey(sPos)) {
            OnRemoved(sPos, m_StageData[sPos]);
            m_StageData.Remove(sPos);
            UpdateLeftRight(sPos);
            UpdateUpDown(sPos);
        }
    }

    /// <summary>
    /// Build-time removal: no OnRemoved, and the slot leaves m_Selectables so it is not laid out
    /// twice.
    /// </summary>
    void RemoveAndDontNotify(string sPos) {
        m_StageData.Remove(sPos);
        if (m_Selectables.ContainsKey(sPos)) {
            m_Selectables.Remove(sPos);
        }
        UpdateLeftRight(sPos);
        UpdateUpDown(sPos);
    }
    public void Clear() {
        if (m_Selectables != null)
            m_Selectables.Clear();
        if (m_StageData != null)
            m_StageData.Clear();
    }
    public BlockData GetBlockData(string sPos) {
        if( m_StageData.ContainsKey(sPos)) {
            return m_StageData[sPos];
        }
        return null;
    }
}

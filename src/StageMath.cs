/*
 * Position geometry and block creation shared by Stage and StageAnalyze. Positions are
 * "floor-row-col" strings; side neighbours are looked up two columns away in the same or an
 * adjacent row. A block is covered by any slot on the floor numbered one less within one row and
 * column. isPinchInBlock calls a block not free when it is covered or when both of its sides are
 * occupied. The creation methods deal in pairs: with iPair 0 they pick a type and set iPair to 1,
 * and the next call reuses that type and sets it back to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public static class StageMath
{
    /// <summary>
    /// Exchanges the objects and types of two slots, re-parenting each object to the other slot at
    /// local zero. m_bSelectable and the positions stay with the slots, and both m_Obj values must
    /// be set.
    /// </summary>
    public static void Swap(BlockData data1, BlockData data2) {
        int t = data1.m_iType;
        Transform parent1 = data1.m_Obj.transform.parent;
        Transform parent2 = data2.m_Obj.transform.parent;
        data1.m_Obj.transform.parent = parent2;
        data1.m_Obj.transform.localPosition = Vector3.zero;
        data2.m_Obj.transform.parent = parent1;
        data2.m_Obj.transform.localPosition = Vector3.zero;
        GameObject tempObj = data1.m_Obj;
        data1.m_Obj = data2.m_Obj;
        data2.m_Obj = tempObj;
        data1.m_iType = data2.m_iType;
        data2.m_iType = t;
    }
    /// <summary>
    /// Names the object with its type in three digits, so 12 becomes "012", which
    /// EnumeratorSurffleStage parses back when counting remaining blocks.
    /// </summary>
    public static GameObject InstantiateBlockObj(int iBlockID) {
        GameObject block = (GameObject)Object.Instantiate(GameResources.m_BlockObj[iBlockID]);
        block.name = string.Format("{0:D3}", iBlockID);
        block.AddComponent<BlockAni>();
        block.GetComponent<BlockAni>().Init(iBlockID);
        return block;
    }
    /// <summary>
    /// Integer Random.Range excludes the upper bound, so iRange 8 gives types 1 to 8.
    /// </summary>
    public static GameObject CreateBlockObj(int iRange, ref int iBlockID, ref int iPair) {
        if (iPair == 0) {
            iPair = 1;
            iBlockID = Random.Range(1, iRange+1);
        }
        else {
            iPair = 0;
        }
        return InstantiateBlockObj(iBlockID);
    }
    /// <summary>
    /// Draws types from the remaining counts. When the first tile of a pair sees an even count, it
    /// takes one off, and the second tile takes one more or removes the type once its count is 1 or
    /// less. For example, 4 becomes 3 and then 2, so two pairs are dealt. Returns null when no type
    /// is left.
    /// </summary>
    public static GameObject CreateBlockObj(ref Dictionary<int, int> Blocks, ref int iBlockID, ref int iPair) {
        if (Blocks.Count == 0) return null;
        if (iPair == 0) {
            iPair = 1;
            int[] keys = new int[Blocks.Keys.Count];
            Blocks.Keys.CopyTo(keys, 0);
            // Each remaining type is equally likely, whatever its count.
            int idx = Random.Range(0, Blocks.Keys.Count);
            iBlockID = keys[idx];
            if ((Blocks[iBlockID] % 2) == 0)
                Blocks[iBlockID]--;
        }
        else {
            iPair = 0;
            // An odd count such as 3 is untouched by the first block and becomes 2 after the
            // second, so odd counts still deal whole pairs.
            if ((Blocks[iBlockID] - 1) <= 0) {
                Blocks.Remove(iBlockID);
            }
            else Blocks[iBlockID]--;
        }
        return InstantiateBlockObj(iBlockID);
    }

    public static GameObject CreateItemObj(ref int iBlockID, ref int iPair) {
        if (iPair == 0) {
            iPair = 1;
            iBlockID = RandomInfo.Rand((int)eRandType.Bonus);
            if (iBlockID <= 0) {
                Util.Log("error> block id = {0}", iBlockID);
                iBlockID = (int)eBonusBlockID.Gold2;
            }
        } else {
            iPair = 0;
        }
        return InstantiateBlockObj(iBlockID);
    }

    /// <summary>
    /// Returns false and leaves the outputs as they were when fewer than three parts are found;
    /// int.Parse throws on a non-numeric part.
    /// </summary>
    public static bool ConvertPos(string sPos, ref int iFloor, ref int iRow, ref int iCol)
    {
        string[] sToken = sPos.Split('-');
        if (sToken.Length < 3) return false;
        iFloor = int.Parse(sToken[0]);
        iRow = int.Parse(sToken[1]);
        iCol = int.Parse(sToken[2]);
        return true;
    }

    /// <summary>
    /// A malformed position counts as free.
    /// </summary>
    public static bool isPinchInBlock(Dictionary<string, BlockData> Layout, string sPos)
    {
        int iFloor = 0, iRow = 0, iCol = 0;
        if (ConvertPos(sPos, ref iFloor, ref iRow, ref iCol) == false)
        {
            return false;
        }
        return isPinchInBlock(Layout, iFloor, iRow, iCol);
    }

    public static bool isPinchInBlock(Dictionary<string, BlockData> Layout, int iFloor, int iRow, int iCol){
        if (isTop(Layout, iFloor, iRow, iCol))
        {
            return true;
        }
        if (isLeft(Layout, iFloor, iRow, iCol) && isRight(Layout, iFloor, iRow, iCol))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks for any slot on floor iFloor - 1 within one row and one column: block 2-4-6 is covered
    /// by anything from 1-3-5 to 1-5-7.
    /// </summary>
    public static bool isTop(Dictionary<string, BlockData> Layout, int iFloor, int iRow, int iCol){
        int[] iRows =
        {
            iRow, iRow-1, iRow+1
        };
        int[] iCols =
        {
            iCol, iCol - 1, iCol + 1
        };

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                string sPos = string.Format("{0}-{1}-{2}", iFloor - 1, iRows[i], iCols[j]);
                if (Layout.ContainsKey(sPos))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks column iCol - 2 in the same row and one row above and below; isRight does the same at
    /// iCol + 2.
    /// </summary>
    public static bool isLeft(Dictionary<string, BlockData> Layout, int iFloor, int iRow, int iCol)
    {
        string sPos = string.Format("{0}-{1}-{2}", iFloor, iRow, (iCol - 2));
        if (Layout.ContainsKey(sPos))
        {
            return true;
        }
        sPos = string.Format("{0}-{1}-{2}", iFloor, iRow + 1, (iCol - 2));
        if (Layout.ContainsKey(sPos))
        {
            return true;
        }
        sPos = string.Format("{0}-{1}-{2}", iFloor, iRow - 1, (iCol - 2));
        if (Layout.ContainsKey(sPos))
        {
            return true;
        }
        return false;
    }

    public static bool isRight(Dictionary<string, BlockData> Layout, int iFloor, int iRow, int iCol)
    {
        string sPos = string.Format("{0}-{1}-{2}", iFloor, iRow, (iCol + 2));
        if (Layout.ContainsKey(sPos))
        {
            return true;
        }
        sPos = string.Format("{0}-{1}-{2}", iFloor, iRow + 1, (iCol + 2));
        if (Layout.ContainsKey(sPos))
        {
            return true;
        }
        sPos = string.Format("{0}-{1}-{2}", iFloor, iRow - 1, (iCol + 2));
        if (Layout.ContainsKey(sPos))
        {
            return true;
        }
        return false;
    }
}

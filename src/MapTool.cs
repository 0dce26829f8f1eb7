/*
 * Builds and edits stage layouts in the editor from this object's children, each a C_block with a
 * BlockController named "floor-row-col". Start finds or creates the inactive "Center" anchor,
 * which every loop over this object's children skips. UpdateBounds and LoadStage use the anchor,
 * so Start has to run first. Each Update recomputes MapScale from MapArea and puts the anchor at
 * the grid centre. LoadStage turns a stage prefab's nodes into blocks and sizes MapArea,
 * GenerateStage writes the blocks back out as a new stage object, MoveFloor shifts blocks through
 * ShiftBlock, and ClearStage removes them.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MapTool : MonoBehaviour
{
    public MapArea m_MapArea = new MapArea();
    public MapScale m_MapScale = new MapScale();

    private GameObject m_Anchor;
    private Vector3 m_AnchorPosition = Vector3.zero;
    /// <summary>
    /// Read by GenerateStage to build the name "stage_{0:D3}", so 7 gives "stage_007".
    /// </summary>
    [HideInInspector] public int m_StageIndex = 0;
    /// <summary>
    /// The floor that MoveFloor shifts when Option is not 1. It is moved up or down along with the
    /// blocks when Option is 2.
    /// </summary>
    [HideInInspector] public int m_MoveFloorIndex = 0;

    // Use this for initialization
    void Start()
    {
        transform.position = Vector3.zero;
        transform.localScale = new Vector3(1f, 1f, 1f);

        // Reusing an existing "Center" child keeps repeated Start calls in edit mode from adding a
        // second anchor.
        Transform target = transform.FindChild("Center");
        if(target == null) 
        {
            m_Anchor = Instantiate(Resources.Load("Prefab/Block/C_block")) as GameObject;
            m_Anchor.AddComponent<BlockController>();
            m_Anchor.name = "Center"; 
            m_Anchor.transform.parent = transform;
            m_Anchor.transform.localPosition = Vector3.zero;
            m_Anchor.transform.localScale = new Vector3(1f, 1f, 1f);
        } 
        else
        {
            m_Anchor = target.gameObject;
        }

        
        // The anchor stays a child while inactive, so childCount still includes it. This is why
        // m_Blocks subtracts one.
        m_Anchor.SetActive(false);
    }

    void Update()
    {
        UpdateBounds();
    }

    void UpdateBounds()
    {

        // The width and height are doubled because LoadStage stores half the column and row span.
        // For example, m_Cols 10 gives a width of 10 * 0.515 * 2 = 10.3 and m_X = -5.15.
        m_MapScale.m_Width = m_MapArea.m_Cols * MapArea.m_Unit.x * 2;
        m_MapScale.m_Height = m_MapArea.m_Rows * MapArea.m_Unit.z * 2;
        m_MapScale.m_Depth = m_MapArea.m_Floors * MapArea.m_Unit.y; 

        m_MapScale.m_X = -( m_MapScale.m_Width * 0.5f);
        m_MapScale.m_Y = m_MapScale.m_Height * 0.5f;

        // Cols and Rows are used as centre indices. Column 10 lies at -5.15 + 0.515 * 10 = 0,
        // which is the middle of the doubled width.
        m_MapScale.m_Center.x = m_MapArea.m_Cols;
        m_MapScale.m_Center.y = m_MapArea.m_Rows;

        // The anchor must carry a BlockController. Its indices are set to the centre cell so that
        // ShiftBlock and CreateBlock name neighbours from there.
        BlockController bc = m_Anchor.GetComponent<BlockController>();
        bc.m_RowIndex = (int)m_MapScale.m_Center.y;
        bc.m_ColIndex = (int)m_MapScale.m_Center.x;
        bc.m_FloorIndex = m_MapArea.m_Floors;

        m_AnchorPosition.x = m_MapScale.m_X + MapArea.m_Unit.x * m_MapArea.m_Cols;
        m_AnchorPosition.z = m_MapScale.m_Y - MapArea.m_Unit.z * m_MapArea.m_Rows;
        m_AnchorPosition.y = -MapArea.m_Unit.y * m_MapArea.m_Floors;

        m_Anchor.transform.position = m_AnchorPosition;

        m_MapArea.m_Blocks = transform.childCount -1;
       
    }

    public void GenerateStage()
    {
        string filename = string.Format("stage_{0:D3}", m_StageIndex);

        // Any scene object already using this stage name is destroyed first, so generating again
        // replaces it.
        GameObject stageObj = GameObject.Find(filename);
        if(stageObj != null)
        {
            DestroyImmediate(stageObj);
        }

        // Bounds start at zero rather than at the first block, so they always include the origin.
        // Blocks at x 1 to 3 give a centre x of 1.5.
        Vector3 center_min = Vector3.zero; 
        Vector3 center_max = Vector3.zero;
        foreach(Transform block in transform)
        {
            // The anchor is left out of the bounds as it is of the stage.
            if(block.name.Equals("Center"))
               continue;

            Vector3 block_position = block.position;

            if(center_min.x > block_position.x)
                 center_min.x = block_position.x;

            if(center_min.y > block_position.y)
                center_min.y = block_position.y;

            if(center_min.z > block_position.z)
                center_min.z = block_position.z;


            if(center_max.x < block_position.x)
                center_max.x = block_position.x;

            if(center_max.y < block_position.y)
                center_max.y = block_position.y;

            if(center_max.z < block_position.z)
                center_max.z = block_position.z;
        }

        Vector3 center = (center_max + center_min) / 2;

        Debug.Log(string.Format("center = {0}", center));
        stageObj = new GameObject(filename);
        stageObj.transform.position = center;
        stageObj.transform.localScale = new Vector3(1f, 1f, 1f);

        // Each output child is an empty object holding only the block's "floor-row-col" name and
        // world position, which is what LoadStage parses. Setting the parent before the position
        // keeps the world position.
        foreach(Transform block in transform)
        {
            if(block.name.Equals("Center"))
               continue;

            GameObject obj = new GameObject(block.name);
            obj.transform.parent = stageObj.transform;
            obj.transform.position = block.position;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// When Option is 1, every block moves. Any other Option moves only the blocks on
    /// m_MoveFloorIndex. For example, with Option 2, floor 2 and Top, those blocks become floor 1
    /// and the index follows to 1.
    /// </summary>
    public void MoveFloor(int Option, eDirection e)
    {
        bool bMove = false;
         
        foreach( Transform block in transform)
        {
            if(block.name.Equals("Center"))
               continue;

            BlockController bc = block.GetComponent<BlockController>();
            // Children without a BlockController are left unmoved.
            if(bc == null) continue;
            
            if(Option == 1 || bc.m_FloorIndex == m_MoveFloorIndex)
            {
                bc.ShiftBlock(e);
                bMove = true;
            }
        }

        if(Option == 2 && bMove) //Move Select Floor
        {
            if(e == eDirection.Top)
                m_MoveFloorIndex--;
            else if(e == eDirection.Bottom)
                m_MoveFloorIndex++;
        }
    }

    public void LoadStage(int iStageIdx)
    {
        // These sentinels are replaced by the first node that parses.
        int minFloor = 9999;
        int maxFloor = -9999;

        int minRow = 9999;
        int maxRow = -9999;

        int minCol = 999;
        int maxCol = -9999;

        string filename = string.Format("stage_{0:D3}", iStageIdx);
        // The stage prefab is instantiated only to read its node names. The copy is destroyed once
        // blocks are built.
        GameObject stageObj = Instantiate(Resources.Load("Prefab/Map/" + filename)) as GameObject;
        if(stageObj == null)
            return;
        stageObj.name = filename;
        stageObj.transform.position = Vector3.zero;
        stageObj.transform.localScale = new Vector3(1f, 1f, 1f);

        foreach(Transform node in stageObj.transform)
        {
            // Node names read "floor-row-col", for example "2-4-7". Names with fewer than three
            // parts are skipped, and int.Parse throws on a part that is not numeric.
            string[] args = node.name.Split(new char[]{'-'});
            if(args.Length < 3)
                continue;

            int iFlr = int.Parse(args[0]);
            int iRow = int.Parse(args[1]);
            int iCol = int.Parse(args[2]);

            if(minFloor > iFlr)
                minFloor = iFlr;
            if(minRow > iRow)
                minRow = iRow;
            if(minCol > iCol)
                minCol = iCol;

            if(maxFloor < iFlr)
                maxFloor = iFlr;
            if(maxRow < iRow)
                maxRow = iRow;
            if(maxCol < iCol)
                maxCol = iCol;

            // The column sets x, the row sets depth, and the floor goes down: floor 2 gives
            // -0.52 * 2 = -1.04.
            float x = m_MapScale.m_X + MapArea.m_Unit.x * iCol;
            float z = m_MapScale.m_Y - MapArea.m_Unit.z * iRow;
            float y = -MapArea.m_Unit.y * iFlr;

            // Each node becomes a fresh C_block whose BlockController takes the parsed indices.
            // Its x and z use m_MapScale as it stands before this load resizes MapArea.
            GameObject block = Instantiate(Resources.Load("Prefab/Block/C_block")) as GameObject;
            block.name = node.name;

			BlockController bc = block.AddComponent<BlockController>();
			bc.m_FloorIndex = iFlr;
			bc.m_RowIndex = iRow;
			bc.m_ColIndex = iCol;

            // The floor sets world y and the row world z.
            block.transform.position = new Vector3(x, y, z);

            // The parent is set after the position, so the computed world position is kept.
            block.transform.parent = transform;
        }

        if(stageObj != null)
        {
            DestroyImmediate(stageObj);
        }

        Debug.Log(string.Format("Floor({0},{1}) Row({2},{3}), Col({4},{5})", minFloor, maxFloor, minRow, maxRow, minCol, maxCol));

        // Floors count the full span, while rows and columns count half the span rounded up. Rows
        // 0 to 9 give 10/2 + 0 = 5, and rows 0 to 8 give 9/2 + 1 = 5.
        m_MapArea.m_Floors = maxFloor - minFloor + 1;
        m_MapArea.m_Rows = ((maxRow - minRow + 1)/2) + ((maxRow - minRow + 1)%2);
        m_MapArea.m_Cols = ((maxCol - minCol + 1)/2) + ((maxCol - minCol + 1)%2);

        // This uses the same anchor formula as UpdateBounds, which puts the anchor in place again
        // on the next Update with fresh bounds.
        m_AnchorPosition.x = m_MapScale.m_X + MapArea.m_Unit.x * m_MapArea.m_Cols;
        m_AnchorPosition.z = m_MapScale.m_Y - MapArea.m_Unit.z * m_MapArea.m_Rows;
        m_AnchorPosition.y = -MapArea.m_Unit.y * m_MapArea.m_Floors;

        m_Anchor.transform.position = m_AnchorPosition;

    }

    public void ClearStage(int iStage)
    {
        // Children are collected first and destroyed afterward, because destroying them while
        // iterating the transform would change the child list. The anchor is kept.
        List<GameObject> destroys = new List<GameObject>();
        foreach(Transform node in transform)
        {
            if(node.name.Equals("Center"))
               continue;

            destroys.Add(node.gameObject); 
        }

        foreach(GameObject node in destroys)
        {
            DestroyImmediate(node);
        }

        // The stage object for this index is removed as well. Stages with any other index are left
        // alone.
        string filename = string.Format("stage_{0:D3}", iStage);
        GameObject stageObj = GameObject.Find(filename);
        if(stageObj != null)
        {
            DestroyImmediate(stageObj);
        }

    }
}

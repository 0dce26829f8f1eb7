using UnityEngine;

/// <summary>
/// Runs in edit mode too, so placed blocks can be handled in the editor without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class BlockController : MonoBehaviour
{
    [HideInInspector] public int m_FloorIndex = 0;
    [HideInInspector] public int m_RowIndex = 0;
    [HideInInspector] public int m_ColIndex = 0;

    // A marker block beside this one, one grid step in the direction.
    public GameObject CreateBlock(eDirection e)
    {
		GameObject block = Instantiate(gameObject) as GameObject;
		block.transform.position = transform.position;
		block.transform.parent = transform.parent;
		block.GetComponent<BlockController>().ShiftBlock(e);
		return block;
    }

    // One grid step: Top/Bottom a floor (a lower floor number lies higher), Up/Down a row, Left/Right a column.
    // The indices and the "floor-row-col" name follow the position.
    public void ShiftBlock(eDirection e)
    {
		Vector3 pos = transform.position;
		switch(e)
		{
			case eDirection.Top:	m_FloorIndex--;	pos.y += MapArea.m_Unit.y;	break;
			case eDirection.Bottom:	m_FloorIndex++;	pos.y -= MapArea.m_Unit.y;	break;
			case eDirection.Up:		m_RowIndex--;	pos.z += MapArea.m_Unit.z;	break;
			case eDirection.Down:	m_RowIndex++;	pos.z -= MapArea.m_Unit.z;	break;
			case eDirection.Left:	m_ColIndex--;	pos.x -= MapArea.m_Unit.x;	break;
			case eDirection.Right:	m_ColIndex++;	pos.x += MapArea.m_Unit.x;	break;
		}
		transform.position = new Vector3(Round(pos.x), Round(pos.y), Round(pos.z));
		gameObject.name = string.Format("{0}-{1}-{2}", m_FloorIndex, m_RowIndex, m_ColIndex);
    }

	private float Round(float val)
	{
		// Snaps to the nearest 0.001; for example 1.23456 becomes 1.235.
		return  Mathf.Round(val / 0.001f) * 0.001f;
	}
    
}

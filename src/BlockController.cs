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

    public GameObject CreateBlock(eDirection e)
    {
		return null;
    }

    public void ShiftBlock(eDirection e)
    {
    }

	private float Round(float val)
	{
		// Snaps to the nearest 0.001; for example 1.23456 becomes 1.235.
		return  Mathf.Round(val / 0.001f) * 0.001f;
	}
    
}

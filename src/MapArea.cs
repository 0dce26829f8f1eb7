/*
 * Serializable grid size and block count; the static m_Unit is the world step for one grid cell.
 */
using UnityEngine;

[System.Serializable]
public class MapArea
{
    public static Vector3 m_Unit = new Vector3(0.515f, 0.52f, 0.59f);
    public int m_Blocks = 0;
    
    public int m_Floors = 3;
    public int m_Rows = 10;
    public int m_Cols = 10;
}

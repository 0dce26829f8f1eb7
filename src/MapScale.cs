/*
 * Serializable map bounds in world units, which MapTool recomputes from MapArea on every Update.
 */
using UnityEngine;

[System.Serializable]
public class MapScale
{
    /////////////////////////////////  Scale  //////////////////////////
    public float m_Depth = 0f;
    public float m_X = 0f;
    public float m_Y = 0f;
    public float m_Width = 0f;
    public float m_Height = 0f;
    public Vector2 m_Center = Vector2.zero;
}

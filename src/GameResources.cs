/*
 * Holds static, process-wide references to objects and a font. Apart from m_SelectEffectAniObj's
 * null initializer, nothing here assigns them, so each stays null until some code sets it.
 */
using UnityEngine;

public static class GameResources
{
    public static Object         m_SelectParticleObj;
    public static Object         m_ClearParticleObj;

    public static Object         m_BonusClearParticleObj;

    public static Object         m_ItemClearParticleObj;
    public static Object         m_DustParticleObj;

    public static Object[]       m_BlockObj;
    public static Object         m_ItemEffectObj;
    public static Object         m_BossSleepEffectObj;

    public static Object         m_SelectCursorIconObj;

    public static Object         m_WeaponEffectObj;
    public static Object         m_DamageEffectObj;
    public static Object         m_ComboEffectObj;
    public static Object         m_TextEffectObj;

    public static Font           m_Font;

    public static Object         m_SelectEffectAniObj                 = null;
}

/*
 * Creates or reshuffles the scene's single map object named "Map". Load and LoadBonus destroy any
 * existing Map, instantiate the stage prefab from Resources, add a paused PlayGame and a StageAni,
 * replace the Stage component on Scene.m_SceneObj, and start generation. Refresh keeps the current
 * Map and reshuffles it in place.
 */
using UnityEngine;

public static class StageLoader
{
    public static GameObject Refresh() {
        Scene.ReleaseJessture();
        GameObject map = GameObject.Find("Map");
        Transform StageTransformObj = map.transform;
        // Moves the map back to the origin stored by the last Load or LoadBonus.
        map.transform.position = Env.m_OriginStagePos;
        map.transform.localRotation = Quaternion.Euler(0, 0, 0);
        PlayGame Game = map.GetComponent<PlayGame>();
        // Reset has to precede SurffleStage so m_StageLayout is a new dictionary before slots are
        // registered again.
        Game.m_Stage.Reset();
        Game.Reset();
        Game.SetPause(true);
        StageAni aniObj = map.GetComponent<StageAni>();
        Game.m_Stage.SurffleStage(StageTransformObj, aniObj);
        return map;
    }
    public static GameObject Load(int iStageNo) {
        Scene.ReleaseJessture();
        GameObject map = GameObject.Find("Map");
        if (map != null) {
            Object.Destroy(map);
        }
        // The block count is handed to GenerateStage as the highest type number.
        MapData data = MapInfo.GetMap(iStageNo);
        Env.m_OriginStagePos = data.m_Position;
        int iNormalBlockCount = data.m_BlockCount;
        // 스테이지 생성
        string sStage = string.Format("Prefab/Map/stage_{0:D3}", iStageNo);
        // The format pads the stage number to three digits, so stage 7 loads Prefab/Map/stage_007.
        map = Object.Instantiate(Resources.Load(sStage)) as GameObject;
        map.transform.position = Env.m_OriginStagePos;
        map.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        map.transform.localRotation = Quaternion.Euler(0, 0, 0);
        // Renamed so the Find("Map") calls in this class locate it again.
        map.transform.name = "Map";
        PlayGame Game = map.AddComponent<PlayGame>();
        Game.SetPause(true);

        Scene.m_PlayWnd.m_Game = Game;
        Transform StageTransformObj = map.transform;
        StageAni aniObj = map.AddComponent<StageAni>();
        Stage Stage = Scene.m_SceneObj.GetComponent<Stage>();
        // A new Stage replaces any earlier one, so its dictionaries and counters start empty.
        if (Stage != null) Object.Destroy(Stage);
        Game.m_Stage = Scene.m_SceneObj.AddComponent<Stage>();
        Game.m_Stage.GenerateStage(StageTransformObj, aniObj, iNormalBlockCount);
        return map;
    }

    public static GameObject LoadBonus(int iStageNo) {
        Scene.ReleaseJessture();
        GameObject map = GameObject.Find("Map");
        if (map != null) {
            Object.Destroy(map);
        }
        MapData data = MapInfo.GetMap(iStageNo);
        Env.m_OriginStagePos = data.m_Position;
        // 스테이지 생성
        string sStage = string.Format("Prefab/Map/stage_{0:D3}", iStageNo);
        map = Object.Instantiate(Resources.Load(sStage)) as GameObject;
        map.transform.position = Env.m_OriginStagePos;
        map.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        map.transform.localRotation = Quaternion.Euler(0, 0, 0);
        map.transform.name = "Map";
        PlayGame Game = map.AddComponent<PlayGame>();
        Game.SetPause(true);

        Scene.m_PlayWnd.m_Game = Game;
        Transform StageTransformObj = map.transform;
        StageAni aniObj = map.AddComponent<StageAni>();
        Stage Stage = Scene.m_SceneObj.GetComponent<Stage>();
        if (Stage != null) Object.Destroy(Stage);
        Game.m_Stage = Scene.m_SceneObj.AddComponent<Stage>();
        Game.m_Stage.GenerateBonus(StageTransformObj, aniObj);
        return map;
    }
}

using System;
using UnityEngine;

/// <summary>
/// The scene suites a level is drawn in, and the prefab, background, landscape layers and
/// platform items of the suite chosen with InitPrefabName.
/// </summary>
[Serializable]
public class SceneData
{
    [NonSerialized] public static int DefaultSuite = 1;
    // The tutorial and the endless levels are drawn in suites of the world's set (13 to 28), the
    // ones the scene effects know.
    [NonSerialized] public static int TutorialSuite = 13;
    [NonSerialized] public static int TestScrollScene = 3;
    [NonSerialized] public static int SCENE_SUITE_13 = 13;
    [NonSerialized] public static int SCENE_SUITE_14 = 14;
    [NonSerialized] public static int SCENE_SUITE_15 = 15;
    [NonSerialized] public static int SCENE_SUITE_16 = 16;
    [NonSerialized] public static int SCENE_SUITE_17 = 17;
    [NonSerialized] public static int SCENE_SUITE_18 = 18;
    [NonSerialized] public static int SCENE_SUITE_19 = 19;
    [NonSerialized] public static int SCENE_SUITE_20 = 20;
    [NonSerialized] public static int SCENE_SUITE_21 = 21;
    [NonSerialized] public static int SCENE_SUITE_22 = 22;
    [NonSerialized] public static int SCENE_SUITE_23 = 23;
    [NonSerialized] public static int SCENE_SUITE_24 = 24;
    [NonSerialized] public static int SCENE_SUITE_25 = 25;
    [NonSerialized] public static int SCENE_SUITE_26 = 26;
    [NonSerialized] public static int SCENE_SUITE_27 = 27;
    [NonSerialized] public static int SCENE_SUITE_28 = 28;
    [NonSerialized] public static int SCENE_SUITE_ENDLESS = 28;
    [NonSerialized] public static int fpn = 14;
    [NonSerialized] public static int fpq = 17;
    [NonSerialized] public static int fps = 19;
    [NonSerialized] public static int fpw = 23;
    [NonSerialized] public static int fpx = 24;
    [NonSerialized] public static int fqb = 28;
    // Suites with a raised floor, where the walkable band starts deeper.
    [NonSerialized] public static int NarrowSuite1 = fpn;
    [NonSerialized] public static int NarrowSuite2 = fps;
    [NonSerialized] public static int NarrowSuite3 = fpw;
    [NonSerialized] public static int NarrowSuite4 = fpx;
    [NonSerialized] public static int RaisedFloorScene1 = fpn;
    [NonSerialized] public static int RaisedFloorScene2 = fps;
    [NonSerialized] public static int RaisedFloorScene3 = fpw;
    [NonSerialized] public static int RaisedFloorScene4 = fpx;
    [NonSerialized] public static int PvPScene1 = SCENE_SUITE_25;
    [NonSerialized] public static int PvPScene2 = SCENE_SUITE_26;
    [NonSerialized] public static int PvPScene3 = SCENE_SUITE_27;
    [NonSerialized] public static int PvPScene4 = SCENE_SUITE_28;

    // Set for the chosen suite by InitPrefabName.
    [NonSerialized] public static string PREFAB_NAME = "Scene/SceneSuite01";
    [NonSerialized] public static Color BACKGROUND_COLOR = new Color(0.2f, 0.22f, 0.3f, 1f);
    [NonSerialized] public static int BLOCK_NUM = 3;

    // Landscape layers, far to near: child name, view size, start, repeat interval and how much
    // of the camera movement each follows.
    [NonSerialized] public static string[] BLOCK_NAME_DICT = new string[] { "FarBlock", "MidBlock", "NearBlock" };
    [NonSerialized] public static Vector2[] BLOCK_VIEW_SIZE_DICT = new Vector2[] { new Vector2(1024, 512), new Vector2(1024, 384), new Vector2(1024, 256) };
    [NonSerialized] public static Vector3[] BLOCK_INIT_POS_DICT = new Vector3[] { new Vector3(0, 420, 900), new Vector3(0, 360, 860), new Vector3(0, 300, 820) };
    [NonSerialized] public static int[] BLOCK_INTERVAL_DICT = new int[] { 1024, 1024, 1024 };
    [NonSerialized] public static Vector2[] FOLLOW_CAMERA_RATIO_DICT = new Vector2[] { new Vector2(0.8f, 0.6f), new Vector2(0.5f, 0.4f), new Vector2(0.2f, 0.2f) };

    // Platform items along the ground.
    [NonSerialized] public static Vector2 BLOCK_VIEW_SIZE = new Vector2(512, 128);
    [NonSerialized] public static int BLOCK_Y_POS = 40;
    [NonSerialized] public static int BLOCK_Z_POS = 300;
    [NonSerialized] public static int CAMERA_BORDER = 200;
    [NonSerialized] public static int PLATFORM_ITEM_NUM = 4;
    [NonSerialized] public static int PLATFORM_ITEM_INTERVAL_X = 600;
    [NonSerialized] public static Vector2 PLATFORM_ITEM_Z_RANGE = new Vector2(320, 820);

    // Night suites get a dark background; the others a dusk one.
    public static void InitPrefabName(int sceneSuiteId)
    {
        PREFAB_NAME = "Scene/SceneSuite" + sceneSuiteId.ToString("00");
        BACKGROUND_COLOR = sceneSuiteId >= SCENE_SUITE_19 && sceneSuiteId <= SCENE_SUITE_24 ? new Color(0.05f, 0.05f, 0.12f, 1f) : new Color(0.2f, 0.22f, 0.3f, 1f);
        BLOCK_NUM = BLOCK_NAME_DICT.Length;
    }

    // Each suite plays one of the four level tunes.
    public static int GetMusicId(int sceneSuiteId)
    {
        return 1 + sceneSuiteId % 4;
    }
}

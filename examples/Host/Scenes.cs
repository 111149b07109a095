using UnityEngine;

/// <summary>
/// The scenes the host loads. A scene is not written: each builder makes only the root objects
/// the game looks up by name or that the scene would hold.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(CDefine.GAMEINGAME, BuildGamePlay);
        EngineHost.RegisterScene(CDefine.strSceneResult, BuildResult);
        EngineHost.RegisterScene(CDefine.strSceneMain, BuildMain);

        // The character's model is art this program does not have: a blank one with the bones the
        // skills look up.
        GameObject goModel = new GameObject("shura");
        new GameObject("Bip01").transform.parent = goModel.transform;
        new GameObject("ArrowSocket").transform.parent = goModel.transform;
        EngineHost.RegisterResource("Prefabs/Character/shura", goModel);
    }

    /// <summary>
    /// The in-game scene: its root with CGamePlay, the camera and its target, the sound root, the
    /// pooled audio sources' parent, the UI root with the HUD screen, and the background (a blank
    /// placeholder with one renderer) with the CSetBackGroundShader that hands it to the map.
    /// </summary>
    public static void BuildGamePlay()
    {
        BuildBackGround().AddComponent<CSetBackGroundShader>();

        GameObject goCamera = new GameObject("Main Camera");
        goCamera.tag = "MainCamera";
        goCamera.AddComponent<Camera>();
        new GameObject("CameraTarget");
        new GameObject("AudioSource");

        GameObject goHierarchy = new GameObject("Hierarchy");
        CHierarchy pHierarchy = goHierarchy.AddComponent<CHierarchy>();
        pHierarchy.obSoundRoot = new GameObject("SoundRoot");
        pHierarchy.obSoundRoot.transform.parent = goHierarchy.transform;

        GameObject goUIRoot = new GameObject("UI Root");
        new GameObject("Anchor").transform.parent = goUIRoot.transform;
        goUIRoot.AddComponent<CGamePlayUI>();

        new GameObject(CDefine.GAMEINGAME).AddComponent<CGamePlay>();
    }

    /// <summary>
    /// The infinite-mode result scene: the UI root and the result screen on it.
    /// </summary>
    public static void BuildResult()
    {
        GameObject goUIRoot = new GameObject("UI Root");
        new GameObject("Anchor").transform.parent = goUIRoot.transform;
        GameObject goScreen = new GameObject("ResultMuhanUI");
        goScreen.SetActive(false);
        goScreen.AddComponent<CResultMuhanUI>().m_goUIRoot = goUIRoot;
        goScreen.SetActive(true);
    }

    /// <summary>
    /// The main scene: the UI root with the main screen, and the background whose art is a blank
    /// placeholder with one renderer.
    /// </summary>
    public static void BuildMain()
    {
        BuildBackGround();

        GameObject goUIRoot = new GameObject("UI Root");
        new GameObject("Anchor").transform.parent = goUIRoot.transform;
        goUIRoot.AddComponent<CMainUI>();
    }

    /// <summary>
    /// The background: blank placeholder art with one renderer.
    /// </summary>
    static GameObject BuildBackGround()
    {
        GameObject goBackGround = new GameObject("BackGround");
        goBackGround.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Mobile/Diffuse"));
        return goBackGround;
    }
}

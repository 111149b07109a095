using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part: a screen whose UI root is set before Awake, as a scene's inspector would, and
/// a scene-like root with the widgets the tests click.
/// </summary>
public class TestScreen : CUI
{
    public const string SCENE = "TestScene";
    public readonly List<object> lstOk = new List<object>();
    string m_strScene = SCENE;

    void Awake()
    {
        m_strThisScene = m_strScene;
        InitUI();
        Init3DUI();
    }

    void OnDestroy()
    {
        baseOnDestroy();
    }

    void EH_ok(object data)
    {
        lstOk.Add(data);
    }

    /// <summary>Opens the screen on a root with an Anchor holding the named widgets.</summary>
    public static TestScreen Open(GameObject go3DRoot = null, string strScene = SCENE)
    {
        GameObject goRoot = new GameObject("UI Root");
        goRoot.AddComponent<UIPanel>();
        Transform tfAnchor = new GameObject("Anchor").transform;
        tfAnchor.parent = goRoot.transform;
        Add<UILabel>(tfAnchor, "txt_title").text = "10006023";
        Add<UILabel>(tfAnchor, "txt_popup");
        Add<UILabel>(tfAnchor, "txt_version");
        Add<UISprite>(tfAnchor, "flag");
        Add<UILabel>(tfAnchor, "shop_gold_count");
        Add<UILabel>(tfAnchor, "shop_ruby_count");
        Add<UITexture>(tfAnchor, "texture_banner");
        Add<AudioSource>(tfAnchor, "snd_click");
        Add<AudioSource>(Add<Transform>(tfAnchor, "panel_sub").transform, "snd_click");
        new GameObject("ChatSystem").transform.parent = tfAnchor;
        foreach (string strName in new[] { "Btt_test", "Btt_ok", "Btt_no", "Btt_chat", "Btt_close", "Btt_langage", "Btt_QA", "Btt_coupon", "Btt_google_logout", "Btt_guest_logout", "Btt_restore" })
        {
            Button(tfAnchor, strName);
        }
        foreach (string strRow in new[] { "BGM", "FXS", "event", "control", "Vibration", "graphic" })
        {
            for (int i = 1; i <= (strRow == "graphic" ? 3 : 2); i++)
            {
                Button(tfAnchor, strRow + "_Checkbox0" + i).gameObject.AddComponent<UICheckbox>();
            }
        }
        GameObject goScreen = new GameObject("Screen");
        goScreen.SetActive(false);
        TestScreen pScreen = goScreen.AddComponent<TestScreen>();
        pScreen.m_strScene = strScene;
        pScreen.m_goUIRoot = goRoot;
        pScreen.m_go3DUIRoot = go3DRoot;
        goScreen.SetActive(true);
        return pScreen;
    }

    public static T Add<T>(Transform tfParent, string strName) where T : Component
    {
        GameObject go = new GameObject(strName);
        go.transform.parent = tfParent;
        return go.AddComponent<T>();
    }

    public static UIButtonMessage Button(Transform tfParent, string strName)
    {
        UIButtonMessage pMessage = Add<UIButton>(tfParent, strName).gameObject.AddComponent<UIButtonMessage>();
        return pMessage;
    }

    /// <summary>Whether every audio source of the UI root is muted, or with false none is.</summary>
    public bool AllMuted(bool bMute)
    {
        return Array.TrueForAll(m_goUIRoot.GetComponentsInChildren<AudioSource>(true), a => a.mute == bMute);
    }

    /// <summary>A click as NGUI's input delivers it: OnClick to every component of the object.</summary>
    public void Click(string strName)
    {
        GetUI(strName).gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The text of the popup shown last.</summary>
    public string PopupText
    {
        get { return ((UILabel)GetUI("txt_popup")).text; }
    }

    /// <summary>The language popup's prefab: a button a language and a close button.</summary>
    public static void RegisterFlagSet()
    {
        GameObject goFlagSet = new GameObject("demong_Flag_set");
        foreach (string strName in new[] { "Btt_langage_kor", "Btt_langage_USA", "Btt_close" })
        {
            Button(goFlagSet.transform, strName);
        }
        EngineHost.RegisterResource("Prefabs/demong_ui/demong_Flag_set", goFlagSet);
    }
}

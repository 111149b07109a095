/*
 * Tests the screen base through TestScreen on a server test host. Opening a screen registers its
 * UI elements by name, relabels and mutes them, wires button links and popups, keeps child panels
 * unique, and tears down when destroyed. Each test opens a fresh screen, drives frames with
 * EngineHost, checks the registry through GetUI, and where it matters checks that no exception was
 * logged.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : ServerTest
{
    COptionControl pOption { get { return Control<COptionControl>(CControl.EControlID.CI_OPTION_CONTROL); } }

    [Fact]
    public void InitUIRegistersRelabelsAndMutesByName()
    {
        // Effects are turned off before Open, because the AllMuted(true) check below expects the
        // new screen to follow this option.
        pOption.eFx = COptionControl.E_FX.FX_OFF;
        // Objects under a second root passed to Open are registered too, so mark_3d can be looked
        // up like the UI root's own elements.
        GameObject go3D = new GameObject("3D Root");
        TestScreen.Add<UISprite>(go3D.transform, "mark_3d");
        TestScreen pScreen = TestScreen.Open(go3D);

        // The title label must carry the language table's text for this id, and that text must not
        // be empty.
        string strText = Control<CLanguageControl>(CControl.EControlID.CI_LANG_CONTROL).GetText(10006023);
        Assert.NotEmpty(strText);
        Assert.Equal(strText, ((UILabel)pScreen.GetUI("txt_title")).text);
        Assert.IsType<UICheckbox>(pScreen.GetUI("BGM_Checkbox01"));
        Assert.IsType<UISprite>(pScreen.GetUI("mark_3d"));
        Assert.True(pScreen.AllMuted(true));
        Assert.Equal(TestScreen.SCENE, CSingleton<CGlobalUI>.Instance.m_strThisScene);
        // After 0.2 seconds of frames, the UI root no longer has a UIPanel component.
        EngineHost.Run(0.2f);
        Assert.Null(pScreen.m_goUIRoot.GetComponent(typeof(UIPanel)));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LinkedButtonsAndChatWindowReachTheirTargets()
    {
        TestScreen pScreen = TestScreen.Open();
        // The target script is linked before the function name. The click then calls EH_ok with
        // the button's own GameObject, which lstOk records.
        pScreen.EditButtonLinkScript("Btt_test", pScreen, UIButtonMessage.Trigger.OnClick);
        pScreen.EditButtonLinkFunction("Btt_test", "EH_ok", UIButtonMessage.Trigger.OnClick);
        pScreen.Click("Btt_test");
        Assert.Equal(new object[] { pScreen.GetUI("Btt_test").gameObject }, pScreen.lstOk);

        Assert.NotNull(pScreen.GetUI("ChatWindow(Clone)"));
        // The chat system starts hidden, and pressing Btt_chat shows it.
        Assert.False(pScreen.GetUI("ChatSystem").gameObject.activeSelf);
        pScreen.Click("Btt_chat");
        Assert.True(pScreen.GetUI("ChatSystem").gameObject.activeSelf);
    }

    [Fact]
    public void ChildPanelKeptOnceAndDestroyedAtEndOfFrame()
    {
        TestScreen pScreen = TestScreen.Open();
        pScreen.AddChildUI(CChildUI.EChildID.option);
        CChildUI pChild = pScreen.GetChildUI(CChildUI.EChildID.option);
        // A second add with the same id keeps the first instance, so only one CChildOptionUI
        // exists in the scene.
        pScreen.AddChildUI(CChildUI.EChildID.option);
        Assert.Same(pChild, pScreen.GetChildUI(CChildUI.EChildID.option));
        Assert.Single(Object.FindObjectsOfType<CChildOptionUI>());

        pScreen.DestroyChildUI(CChildUI.EChildID.option);
        Assert.Null(pScreen.GetChildUI(CChildUI.EChildID.option));
        // The registry entry is dropped at once, but the object survives until the next step. Only
        // then does Unity's overloaded equality treat the destroyed object as null.
        Assert.True(pChild != null);
        EngineHost.Step(0.01f);
        Assert.True(pChild == null);
    }

    [Fact]
    public void PopupOkSendsItsFunctionAndRemoveCloses()
    {
        TestScreen pScreen = TestScreen.Open();
        CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk("hello", 7, "EH_ok", pScreen);
        Component pPopup = pScreen.GetUI("popup_set_ok(Clone)");
        Assert.NotNull(pPopup);
        Assert.True(pScreen.IsExistPopUIName("popup_set_ok(Clone)"));
        Assert.Equal("hello", ((UILabel)pScreen.GetUI("txt_popup")).text);
        // The value 7 passed as data is stored on the OK button's click trigger.
        Assert.Equal(7, pScreen.GetUIData("Btt_ok", UIButtonMessage.Trigger.OnClick));

        pScreen.Click("Btt_ok");
        Assert.Equal(new object[] { pScreen.GetUI("Btt_ok").gameObject }, pScreen.lstOk);

        // A second popup with null data is added as a new instance. Each RemovePopupUI closes one,
        // and both are gone after a step.
        CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk("again", null, "EH_ok", pScreen);
        Component pStacked = pScreen.GetUI("popup_set_ok(Clone)");
        Assert.NotSame(pPopup, pStacked);
        pScreen.RemovePopupUI();
        pScreen.RemovePopupUI();
        EngineHost.Step(0.01f);
        Assert.False(pScreen.IsExistPopUIName("popup_set_ok(Clone)"));
        Assert.Null(pScreen.GetUI("popup_set_ok(Clone)"));
        Assert.True(pPopup == null && pStacked == null);
    }

    [Fact]
    public void DestroyingTheScreenClearsItAndTearsDownTheClientOnSceneChange()
    {
        // When the previous scene is this screen's own scene, destroying the screen leaves the
        // client's controls in place. With any other previous scene, the option control is
        // removed.
        CSingleton<CGlobalUI>.Instance.strPrevScene = TestScreen.SCENE;
        TestScreen pScreen = TestScreen.Open();
        Object.Destroy(pScreen.gameObject);
        EngineHost.Step(0.01f);
        // After destruction the screen's registry is gone, so a lookup throws.
        Assert.Throws<System.NullReferenceException>(() => pScreen.GetUI("txt_title"));
        Assert.NotNull(pOption);

        CSingleton<CGlobalUI>.Instance.strPrevScene = "Other";
        pScreen = TestScreen.Open();
        Object.Destroy(pScreen.gameObject);
        EngineHost.Step(0.01f);
        Assert.Null(CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL));
        Assert.Empty(EngineHost.Exceptions);
        // Reset so that later tests start with no previous scene.
        CSingleton<CGlobalUI>.Instance.strPrevScene = string.Empty;
    }
}

using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TutorialTests
{
    readonly ITestOutputHelper _out;
    public TutorialTests(ITestOutputHelper output) { _out = output; }

    const string HighlightShader = "lanraRa/Both Side Vertex Lit UI With Color Effect";

    // One frame of the main menu: the tutorial and the guides update, then its buttons take input.
    static void Frame(SimpleRectButtonBase button = null, params Touch[] touches)
    {
        Input.SetTouches(touches);
        TutorialManager.UpdateTutorial();
        WeakGuideManager.UpdateGuide();
        button?.ProcessInput();
        GameHarness.Frames(1);
        Input.SetTouches();
    }

    static void Tap(SimpleRectButtonBase button, Vector2 point)
    {
        Frame(button, new Touch(0, point, TouchPhase.Began));
        Frame(button, new Touch(0, point, TouchPhase.Ended));
        Frame(button);
    }

    static GameObject Tagged(string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.tag = name;
        go.transform.position = position;
        go.AddComponent(typeof(MeshRenderer));
        return go;
    }

    static string Shader(GameObject go) => ((MeshRenderer)go.GetComponent(typeof(MeshRenderer))).material.shader.name;

    [Fact]
    public void TutorialStepsAdvanceOnlyOnATapInsideTheirRectAndTheEndIsKept()
    {
        GameHarness.Reset();
        int width = Screen.width, height = Screen.height;
        // The steps of the test data are in the table of this screen shape.
        Screen.width = 1024;
        Screen.height = 768;
        try
        {
            using FakeGameServer server = PvPSupport.Connect(_out);
            TutorialManager.ResetTutorial();
            Assert.Equal(2, TutorialGeneralLogicData.LastStepIndex);
            Assert.False(TutorialGeneralLogic.IsTutorialFinished());
            Vector2 centre = new Vector2(512, 384), corner = new Vector2(40, 40);
            int clicks = 0;
            GameObject frame = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("MenusV2/TutorialTestButton"));
            SimpleRectButtonBase button = new GeneralFunctionButtonBase(frame.transform, new CompilerGenerated.ButtonCallback(() => clicks++), 100, 100);

            // Step 1 starts when its page is there: the guide text, the arrow and the clip.
            Frame(button);
            Assert.Null(GameObject.FindWithTag("GuideBG"));
            EquipmentSupport.Page<MonoEquipmentEditTeamPageManager>("MenusV2/Equipment/EquipmentEditTeamPageManager").Init(MonoEquipmentEditTeamPageManager.FROM_TOP_TO_EDIT_TEAM);
            Frame(button);
            Assert.Equal("Tap here", PvPSupport.Text(GameObject.FindWithTag("GuideBG").transform.Find("Text")));
            Assert.Equal(new Vector3(0, 100, -0.5f), GameObject.FindWithTag("TutorialArrow").transform.position);
            Assert.False(TutorialManager.IsClipEnabled());
            Tap(button, corner);
            Assert.Equal(1, TutorialGeneralLogic.GetCurrentStep());
            Tap(button, centre);
            Assert.Equal(1, clicks);
            Assert.Equal(2, TutorialGeneralLogic.GetCurrentStep());
            Assert.Equal(101, TutorialGeneralLogic.GetTutorialProgress());
            Assert.Equal(101, server.WaitFor(CommandType.CommandCode19).Body().Read(0));
            Assert.Null(GameObject.FindWithTag("GuideBG"));

            // Step 2 waits until its target stands inside the rect, then highlights it.
            Tagged("BonusPageManager", Vector3.zero);
            GameObject target = Tagged("BonusInfo", new Vector3(-400, 300, 0));
            Frame(button);
            Assert.True(TutorialManager.IsClipEnabled());
            Assert.NotEqual(HighlightShader, Shader(target));
            target.transform.position = Vector3.zero;
            Frame(button);
            Assert.False(TutorialManager.IsClipEnabled());
            Assert.Equal(HighlightShader, Shader(target));
            Tap(button, centre);
            Assert.True(TutorialGeneralLogic.IsTutorialFinished());
            Assert.NotEqual(HighlightShader, Shader(target));

            // After a restart the finished tutorial starts no step again.
            TutorialGeneralLogic.Init();
            Assert.True(TutorialGeneralLogic.IsTutorialFinished());
            Frame(button);
            Assert.True(TutorialManager.IsClipEnabled());
            Assert.Null(GameObject.FindWithTag("GuideBG"));
        }
        finally
        {
            Screen.width = width;
            Screen.height = height;
            TutorialManager.ResetTutorial();
            TutorialGeneralLogic.Init();
        }
    }

    [Fact]
    public void AWeakGuideShowsOnItsPageAfterItsPrerequisiteAndOnlyOnce()
    {
        GameHarness.Reset();
        GeneralLogicManagerV2.InitializeGameLogic();
        WeakGuideManager.EndGuide();
        GameObject page = Tagged("RoleBoxPageManager", Vector3.zero);
        GameObject target = Tagged("GuideTargetA", new Vector3(100, 50, 0));
        Frame();
        Assert.Equal(HighlightShader, Shader(target));
        Assert.Equal(new Vector3(100, 10, -0.5f), GameObject.FindWithTag("TutorialArrow").transform.position);
        Assert.Equal("Tap here", PvPSupport.Text(GameObject.FindWithTag("GuideBG").transform.Find("Text")));
        Assert.False(WeakGuideGeneralLogic.IsGuideDone(1));

        // It ends after its five seconds; the next one, waiting on it, then starts.
        for (int i = 0; i < 140; i++) Frame();
        Assert.False(WeakGuideGeneralLogic.IsGuideDone(1));
        for (int i = 0; i < 20; i++) Frame();
        Assert.True(WeakGuideGeneralLogic.IsGuideDone(1));
        Assert.True(WeakGuideGeneralLogic.IsGuidePending(15));
        Assert.Null(GameObject.FindWithTag("TutorialArrow"));
        Assert.NotEqual(HighlightShader, Shader(target));
        Assert.False(WeakGuideGeneralLogic.IsGuideDone(2));
        Frame();

        // Leaving its page ends it; a guide for higher levels never shows.
        UnityEngine.Object.Destroy(page);
        Frame();
        Frame();
        Assert.True(WeakGuideGeneralLogic.IsGuideDone(2));
        Assert.False(WeakGuideGeneralLogic.IsGuideDone(3));

        // Back on the page after a restart, the shown guides stay away.
        WeakGuideGeneralLogic.Init();
        Tagged("RoleBoxPageManager", Vector3.zero);
        Frame();
        Assert.Null(GameObject.FindWithTag("TutorialArrow"));
        Assert.Null(GameObject.FindWithTag("GuideBG"));
        Assert.NotEqual(HighlightShader, Shader(target));
    }
}

using System;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void AWeakGuideShowsOnTheRoleBoxAfterItsPrerequisiteAndOnlyOnce()
    {
        using FakeGameServer server = LevelSupport.LogInToMap();
        WeakGuideManager.EndGuide();
        // The role box, from the other tab's setup page and its voice switch.
        TaskSupport.Tap(GameObject.Find("MainMenuTab").transform.Find("OtherTab/OtherTabUp"));
        GameHarness.Frames(2);
        SocialSupport.TapTopButton("OtherTopButtonScroller", "Setup");
        GameHarness.Frames(2);
        EquipmentSupport.Tap(GameObject.Find("SetupPageManager").transform.Find("CVSwitchButton"));
        GameObject role = GameObject.Find("RoleDetailPageManager");
        Assert.NotNull(GameObject.FindWithTag("RoleBoxPageManager"));
        Assert.NotNull(role);
        Assert.Equal(role.transform.position + new Vector3(0, -40, -0.5f - role.transform.position.z), GameObject.FindWithTag("TutorialArrow").transform.position);
        Assert.Equal("Tap here", PvPSupport.Text(GameObject.FindWithTag("GuideBG").transform.Find("Text")));
        Assert.False(WeakGuideGeneralLogic.IsGuideDone(1));

        // It ends after its five seconds; the next one, waiting on it, then starts.
        GameHarness.Frames(140);
        Assert.False(WeakGuideGeneralLogic.IsGuideDone(1));
        GameHarness.Frames(20);
        Assert.True(WeakGuideGeneralLogic.IsGuideDone(1));
        Assert.Null(GameObject.FindWithTag("TutorialArrow"));
        Assert.False(WeakGuideGeneralLogic.IsGuideDone(2));

        // The next one has no target and ends in its turn; a guide for higher levels never shows.
        GameHarness.Frames(160);
        Assert.True(WeakGuideGeneralLogic.IsGuideDone(2));
        Assert.False(WeakGuideGeneralLogic.IsGuideDone(3));
        Assert.Empty(SocialSupport.Errors);
    }
}

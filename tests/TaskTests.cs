/*
 * These tests drive the task and achievement logic through a fake game server. Each one sends a
 * list in the server's packet layout, waits for the logic to take it in, then taps through the
 * task bar pages and checks the request the client sends back. The last test skips the pages and
 * the login. It feeds level events straight to the task logic and reads which running tasks gained
 * progress. SendTasks and SendAchievements build the packets, and OpenTaskPage enters the task
 * page from the map.
 */
using System;
using UnityEngine;
using Xunit;

public class TaskTests
{
    /// <summary>
    /// The packet is laid out in columns, not rows: a one-byte count, then every id, then every
    /// state, then every progress value, then one zero byte per task. The states and progress
    /// arrays must be as long as ids, since only ids sets the count.
    /// </summary>
    static void SendTasks(FakeGameServer server, short[] ids, byte[] states, int[] progress)
    {
        server.Send(CommandType.CommandCode150, s =>
        {
            s.Write((byte)ids.Length);
            foreach (short id in ids) s.Write(id);
            foreach (byte state in states) s.Write(state);
            foreach (int p in progress) s.Write(p);
            foreach (short id in ids) s.Write((byte)0);
        });
    }

    // The task bar, from the main menu's map: it opens on the task page.
    static MonoTaskBoxPageManager OpenTaskPage()
    {
        TaskSupport.Tap(GameObject.FindWithTag("MapPageManager").transform.Find("TaskButton"));
        // The map page being gone shows that the tap landed and the task bar replaced the map.
        Assert.Null(GameObject.FindWithTag("MapPageManager"));
        return (MonoTaskBoxPageManager)GameObject.Find("TaskBoxPageManager").GetComponent(typeof(MonoTaskBoxPageManager));
    }

    [Fact]
    public void TaskListIsAcceptedAndACompletedTasksRewardIsClaimed()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            // 999 is no task of the table: it is left out.
            SendTasks(server, new short[] { 101, 102, 104, 999 }, new byte[] { 0, 1, 2, 0 }, new[] { 0, 1, 1, 0 });
            Assert.True(GameHarness.FramesUntil(() => TaskGeneralLogic.GetTaskList().Count == 3));
            // The unknown id 999 is dropped and the other tasks keep the order they were sent in,
            // so 104 sits at index 2.
            TaskItem gear = TaskGeneralLogic.GetTaskList()[2];
            Assert.Equal(104, gear.GetId());
            Assert.Equal(5, gear.GetStamina());
            Assert.Equal(1, gear.GetEquipId());

            // Opening the page accepts the new task, and only it.
            MonoTaskBoxPageManager page = OpenTaskPage();
            // The accept request is a short count followed by ids. Only 101 was sent with state 0,
            // so a count of 1 shows that 102 (state 1) and 104 (state 2) were not accepted again.
            ReadStream accept = server.WaitFor(CommandType.CommandCode151).Body();
            Assert.Equal(1, accept.Read((short)0));
            Assert.Equal(101, accept.Read((short)0));

            // The completed task shows its claim button; tapping it asks for the reward.
            Transform frame = GameObject.Find("00000104").transform;
            // A scale of one means the claim button is shown.
            Assert.Equal(Vector3.one, frame.Find("GetButton").localScale);
            Assert.Equal("Finished", ((TextMesh)frame.Find("FinishedText").GetComponent(typeof(TextMesh))).text);
            // The new task's frame flies in first; the list takes taps once it has settled.
            GameHarness.Frames(90);
            TaskSupport.Tap(frame.Find("GetButton"));
            // This is a bounded wait that gives null if no reward request comes, so the NotNull
            // check fails clearly instead of hanging.
            FakeGameServer.Message award = server.WaitFor(CommandType.CommandCode153, 30);
            Assert.NotNull(award);
            Assert.Equal(104, award.Body().Read((short)0));

            // The server marks it rewarded: the reopened page drops its frame.
            SendTasks(server, new short[] { 101, 102, 104 }, new byte[] { 1, 1, 3 }, new[] { 0, 1, 1 });
            // State 3 on index 2 means task 104 is now marked rewarded.
            Assert.True(GameHarness.FramesUntil(() => TaskGeneralLogic.GetTaskList()[2].GetStatus() == 3));
            // The bar's back comes to the map, whose task button opens the page again.
            TaskSupport.Tap(GameObject.Find("BackButton(Clone)").transform);
            Assert.Null(GameObject.Find("TaskBoxPageManager"));
            GameHarness.Frames(10);
            OpenTaskPage();
            GameHarness.Frames(1);
            // After reopening, the rewarded task's frame is no longer built, while running task
            // 101 still gets its frame.
            Assert.Null(GameObject.Find("00000104"));
            Assert.NotNull(GameObject.Find("10000101"));
        }
    }

    [Fact]
    public void TheMapOpenedWithATaskDoneHighlightsItsTaskButton()
    {
        using (FakeGameServer server = SocialSupport.Connect())
        {
            // The tasks arrive before the main menu is entered, so the map finds completed task
            // 104 (state 2) when it builds its task button.
            SendTasks(server, new short[] { 101, 104 }, new byte[] { 1, 2 }, new[] { 0, 1 });
            Assert.True(GameHarness.FramesUntil(() => TaskGeneralLogic.GetTaskList().Count == 2));
            SocialSupport.EnterMainMenu();
            Transform button = GameObject.FindWithTag("MapPageManager").transform.Find("TaskButton");
            // Its frame flashes.
            GameHarness.Frames(1);
            Assert.Equal("lanraRa/Both Side Vertex Lit UI With Color Effect", ((Renderer)button.Find("ButtonUp").GetComponent(typeof(MeshRenderer))).material.shader.name);
        }
    }

    /// <summary>
    /// This uses the same column layout as SendTasks, but without the trailing zero byte per entry.
    /// </summary>
    static void SendAchievements(FakeGameServer server, short[] ids, byte[] states, int[] progress)
    {
        server.Send(CommandType.CommandCode91, s =>
        {
            s.Write((byte)ids.Length);
            foreach (short id in ids) s.Write(id);
            foreach (byte state in states) s.Write(state);
            foreach (int p in progress) s.Write(p);
        });
    }

    [Fact]
    public void AchievementsShowTheirProgressAndAClaimedOneTurnsFinished()
    {
        using (FakeGameServer server = SocialSupport.LogIn())
        {
            SendAchievements(server, new short[] { 103, 104 }, new byte[] { 0, 1 }, new[] { 3, 50 });
            Assert.True(GameHarness.FramesUntil(() => AchievementGeneralLogic.FindItem(104).GetStatus() == 1));
            // The claimable one sorts first; the page shows the mean progress (30% and 100%).
            Assert.Equal(104, AchievementGeneralLogic.GetSortedItems()[0].GetId());
            // The task bar's achievement tab.
            OpenTaskPage();
            GameHarness.Frames(10);
            TaskSupport.Tap(GameObject.Find("TaskAchiBoxPageMenuBar").transform.Find("AchievementButton"));
            // The progress is the mean of the two achievements: (30% + 100%) / 2 = 65%.
            Assert.Equal("Progress 65%", ((TextMesh)GameObject.Find("AchievementContent").transform.Find("DespText").GetComponent(typeof(TextMesh))).text);

            // Achievement frames are named by the bare id, unlike the padded task frame names.
            Transform frame = GameObject.Find("104").transform;
            Assert.Equal("Claim", ((TextMesh)frame.Find("FinishedText").GetComponent(typeof(TextMesh))).text);
            GameHarness.Frames(2);
            TaskSupport.Tap(frame.Find("GetButton"));
            FakeGameServer.Message award = server.WaitFor(CommandType.CommandCode92, 30);
            Assert.NotNull(award);
            Assert.Equal(104, award.Body().Read((short)0));

            // The server's answer redraws the open page.
            SendAchievements(server, new short[] { 104 }, new byte[] { 2 }, new[] { 50 });
            Assert.True(GameHarness.FramesUntil(() => AchievementGeneralLogic.FindItem(104).GetStatus() == 2));
            // State 2 shows "Completed", and a scale of zero hides the claim button.
            Assert.Equal("Completed", ((TextMesh)frame.Find("FinishedText").GetComponent(typeof(TextMesh))).text);
            Assert.Equal(Vector3.zero, frame.Find("GetButton").localScale);
        }
    }

    [Fact]
    public void LevelProgressCountsOnlyForRunningTasksThatMatchAndFullTasksComplete()
    {
        // With no login helper here, the state is reset and the request statuses, text map and
        // task table are set up by hand before connecting.
        GameHarness.Reset();
        RequestStatusManager.InitializeStatuses();
        LocalizationGeneralLogicData.LoadTextMap();
        TaskGeneralLogic.Init();
        using (FakeGameServer server = TaskSupport.Connect())
        {
            // 101 has reached its count of 5; 104 waits for its reward.
            SendTasks(server, new short[] { 101, 102, 103, 104 }, new byte[] { 1, 1, 0, 2 }, new[] { 5, 0, 0, 1 });
            Assert.True(GameHarness.FramesUntil(() => TaskGeneralLogic.GetTaskList().Count == 4));
            // A reward task gets its replacement time.
            int refresh = (int)(DateTime.UtcNow.AddDays(2).AddHours(1) - new DateTime(1970, 1, 1)).TotalSeconds;
            // Fields in order: refresh time, a one-byte count of 1, task id 102, then one more
            // byte.
            server.Send(CommandType.CommandCode154, s => { s.Write(refresh); s.Write((byte)1); s.Write((short)102); s.Write((byte)1); });
            Assert.True(GameHarness.FramesUntil(() => TaskGeneralLogic.GetTaskList()[1].GetLeftTimeText() != string.Empty));
            Assert.Equal("2 days left", TaskGeneralLogic.GetTaskList()[1].GetLeftTimeText());
        }

        // A level starts: the full task is complete and the counters are new.
        LevelGeneralLogicV2.ResetAllState();
        // Starting a level turns 101, whose progress of 5 reached its count, to state 2. With 104,
        // that makes 2 completed tasks.
        Assert.Equal(2, TaskGeneralLogic.GetTaskList()[0].GetStatus());
        Assert.Equal(2, TaskGeneralLogic.CountCompleted());
        TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1013, 1002, 0, "Sword");
        TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1013, 1001, 0, "Rifle");
        TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1013, 1001, 0, "Sword");
        TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1018, 7, 119, string.Empty);
        TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1018, 7, 120, string.Empty);
        TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1018, 8, 300, string.Empty);
        TaskGeneralLogic.kvm(1, TaskGeneralLogicData.TaskCode1014, 7, 5, string.Empty);
        TaskGeneralLogic.UpdateTask(1, TaskGeneralLogicData.TaskCode1012, 0, 0, string.Empty);
        // The gained progress is keyed by task id in ascending order. Only 102 and 103 appear: 101
        // is now complete and 104 awaits its reward, so events count only for running tasks.
        var gained = TaskGeneralLogic.rhh();
        Assert.Equal(new[] { 102, 103 }, new System.Collections.Generic.List<int>(gained.Keys).ToArray());
        Assert.Equal(1, gained[102].value);
        Assert.Equal(2, gained[103].value);
        Assert.False(TaskGeneralLogic.rhi(101));
        Assert.True(TaskGeneralLogic.rhi(103));
    }
}

using System;
using UnityEngine;
using Xunit;

public class TaskTests
{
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

    static MonoTaskBoxPageManager OpenTaskPage()
    {
        UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/TaskBoxPageManager")).name = "TaskBoxPageManager";
        MonoTaskBoxPageManager page = (MonoTaskBoxPageManager)GameObject.Find("TaskBoxPageManager").GetComponent(typeof(MonoTaskBoxPageManager));
        page.Init();
        return page;
    }

    [Fact]
    public void TaskListIsAcceptedAndACompletedTasksRewardIsClaimed()
    {
        GameHarness.Init();
        RequestStatusManager.InitializeStatuses();
        LocalizationGeneralLogicData.LoadTextMap();
        WeaponGeneralLogicV2.Init();
        TaskGeneralLogic.Init();
        using (FakeGameServer server = TaskSupport.Connect())
        {
            // 999 is no task of the table: it is left out.
            SendTasks(server, new short[] { 101, 102, 104, 999 }, new byte[] { 0, 1, 2, 0 }, new[] { 0, 1, 1, 0 });
            Assert.True(GameHarness.FramesUntil(() => TaskGeneralLogic.GetTaskList().Count == 3));
            TaskItem gear = TaskGeneralLogic.GetTaskList()[2];
            Assert.Equal(104, gear.GetId());
            Assert.Equal(5, gear.GetStamina());
            Assert.Equal(1, gear.GetEquipId());

            // Opening the page accepts the new task, and only it.
            MonoTaskBoxPageManager page = OpenTaskPage();
            ReadStream accept = server.WaitFor(CommandType.CommandCode151).Body();
            Assert.Equal(1, accept.Read((short)0));
            Assert.Equal(101, accept.Read((short)0));

            // The completed task shows its claim button; tapping it asks for the reward.
            Transform frame = GameObject.Find("00000104").transform;
            Assert.Equal(Vector3.one, frame.Find("GetButton").localScale);
            Assert.Equal("Finished", ((TextMesh)frame.Find("FinishedText").GetComponent(typeof(TextMesh))).text);
            // The new task's frame flies in first; the list takes taps once it has settled.
            GameHarness.Frames(90);
            TaskSupport.Tap(frame.Find("GetButton"));
            FakeGameServer.Message award = server.WaitFor(CommandType.CommandCode153, 30);
            Assert.NotNull(award);
            Assert.Equal(104, award.Body().Read((short)0));

            // The server marks it rewarded: the reopened page drops its frame.
            SendTasks(server, new short[] { 101, 102, 104 }, new byte[] { 1, 1, 3 }, new[] { 0, 1, 1 });
            Assert.True(GameHarness.FramesUntil(() => TaskGeneralLogic.GetTaskList()[2].GetStatus() == 3));
            page.Destroy();
            GameHarness.Frames(1);
            OpenTaskPage();
            GameHarness.Frames(1);
            Assert.Null(GameObject.Find("00000104"));
            Assert.NotNull(GameObject.Find("10000101"));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PvPTests
{
    readonly ITestOutputHelper _out;
    public PvPTests(ITestOutputHelper output) { _out = output; }

    static void Entry(WriteStream s, long from, long to, byte result)
    {
        s.Write(from); s.Write(to); s.Write(1000); s.Write(result);
    }

    static List<string> LogTexts()
    {
        GameObject box = new GameObject("PvPLogBoxManager");
        ((MonoPvPLogBoxManager)box.AddComponent(typeof(MonoPvPLogBoxManager))).Init();
        List<string> texts = new List<string>();
        for (int i = 0; i < box.transform.childCount; i++)
            texts.Add(PvPSupport.Text(box.transform.GetChild(i).Find("InnerText")));
        UnityEngine.Object.Destroy(box);
        return texts;
    }

    [Fact]
    public void TheServersAnswerToAResultBringsTheLogSeenFromThePlayersSide()
    {
        using FakeGameServer server = PvPSupport.Connect(_out);
        PlayerGeneralLogicV2.SetUserId(42);
        server.Send((short)CommandType.CommandCode169, null);
        Assert.NotNull(server.WaitFor((short)CommandType.CommandCode170));
        server.Send((short)CommandType.CommandCode171, s =>
        {
            s.Write((short)4); s.Write(2); s.Write(2); s.Write(17);
            Entry(s, 42, 7, 1);
            Entry(s, 42, 8, 0);
            Entry(s, 9, 42, 1);
            Entry(s, 10, 42, 0);
        });
        Assert.True(GameHarness.FramesUntil(() => PvPGeneralLogic.GetLogList().Count == 4));
        Assert.Equal(new[] { "You beat Player 7", "You lost to Player 8", "Player 9 beat you", "You held off Player 10" }, LogTexts());

        // An empty log still shows one line.
        server.Send((short)CommandType.CommandCode171, s => { s.Write((short)0); s.Write(0); s.Write(0); s.Write(0); });
        Assert.True(GameHarness.FramesUntil(() => PvPGeneralLogic.GetLogList().Count == 0));
        Assert.Single(LogTexts());
    }
}

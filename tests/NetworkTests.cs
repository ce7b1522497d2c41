using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    const string Uuid = "tnet-uuid";

    // Offline, with nothing left in the scene by earlier tests but the network manager.
    static MonoNetworkManagerV2 Fresh()
    {
        GameHarness.Init();
        MonoNetworkManagerV2 net = MonoNetworkManagerV2.GetInstance();
        net.Logout();
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
            if (go.transform.parent == null && go != net.gameObject) UnityEngine.Object.Destroy(go);
        GameHarness.Frames(2);
        return net;
    }

    // Logs out and forgets the account these tests logged in with.
    static void Forget()
    {
        MonoNetworkManagerV2.GetInstance().Logout();
        GameDataStore.GetInstance().DeleteKey("UUID");
        GameDataStore.GetInstance().DeleteKey("PhoneNum");
    }

    static FakeGameServer LogIn()
    {
        MonoNetworkManagerV2 net = Fresh();
        RequestStatusManager.InitializeStatuses();
        FriendGeneralLogicV2.Initialize();
        FakeGameServer server = new FakeGameServer();
        net.SetNetAddrPort("127.0.0.1", server.Port);
        net.SetUUID(Uuid);
        net.Connect();
        AnswerLogin(server, 77);
        return server;
    }

    static void AnswerLogin(FakeGameServer server, long uid)
    {
        FakeGameServer.Message login = server.WaitFor(CommandType.CommandCode1);
        Assert.NotNull(login);
        byte[] uuid = Encoding.UTF8.GetBytes(Uuid);
        Assert.Equal(uuid, login.Body().Read(new DATA_STRING(50)).GetData()[..uuid.Length]);
        StartSupport.SendLoginReply(server, uid, Uuid);
        Assert.True(GameHarness.FramesUntil(() => MonoNetworkManagerV2.GetInstance().IsLogin()));
    }

    // One whole message as the server frames it: header, body, the full length in front.
    static byte[] Message(short cmd, Action<WriteStream> body)
    {
        byte[] buffer = new byte[256];
        WriteStream s = new WriteStream(buffer, (uint)buffer.Length);
        new ProtocolHead { m_uCmd = cmd }.Serialize(s);
        body(s);
        ProtocolHead.WriteLength(buffer, 0, (int)s.GetPosition());
        return buffer[..(int)s.GetPosition()];
    }

    static byte[] Points(short points)
    {
        return Message(CommandType.CommandCode77, s => s.Write(points));
    }

    [Fact]
    public void MessagesAreCutWholeFromTheStreamAndABadLengthDropsTheLink()
    {
        MonoNetworkManagerV2 net = Fresh();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            net.SetNetAddrPort("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            net.Connect();
            Assert.True(GameHarness.FramesUntil(() => listener.Pending()));
            NetworkStream peer = listener.AcceptTcpClient().GetStream();
            Assert.True(GameHarness.FramesUntil(() => net.IsConnected()));

            // Split inside the length field, then the rest.
            byte[] first = Points(7);
            peer.Write(first, 0, 3);
            GameHarness.Frames(5);
            System.Threading.Thread.Sleep(50);
            Assert.NotEqual(7, FriendGeneralLogicV2.GetPageIndex());
            peer.Write(first, 3, first.Length - 3);
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.GetPageIndex() == 7));

            // Three in one chunk; the one of an unknown command is dropped.
            byte[] unknown = Message(999, s => s.Write(123456));
            peer.Write(Concat(Points(8), unknown, Points(9)));
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.GetPageIndex() == 8));
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.GetPageIndex() == 9));
            Assert.True(net.IsConnected());

            // A length shorter than the header: the link goes, and what followed it is not handed on.
            byte[] bad = Points(10);
            ProtocolHead.WriteLength(bad, 0, 10);
            peer.Write(Concat(bad, Points(11)));
            Assert.True(GameHarness.FramesUntil(() => !net.IsConnected()));
            GameHarness.Frames(5);
            Assert.Equal(9, FriendGeneralLogicV2.GetPageIndex());
        }
        finally
        {
            net.Logout();
            listener.Stop();
        }
    }

    static byte[] Concat(params byte[][] parts)
    {
        byte[] all = Array.Empty<byte>();
        foreach (byte[] part in parts)
            all = [.. all, .. part];
        return all;
    }

    [Fact]
    public void KeepAliveGoesOutWhenIdleAndALostLinkComesBackLoggedIn()
    {
        float keepLive = NetworkConstants.KEEP_LIVE_INTERVAL;
        float reconnect = NetworkConstants.RECONNECT_INTERVAL;
        NetworkConstants.KEEP_LIVE_INTERVAL = 1f;
        NetworkConstants.RECONNECT_INTERVAL = 0.3f;
        FakeGameServer first = LogIn();
        FakeGameServer second = new FakeGameServer();
        MonoNetworkManagerV2 net = MonoNetworkManagerV2.GetInstance();
        try
        {
            float t0 = Time.time;
            Assert.NotNull(first.WaitFor(CommandType.CommandCode5));
            Assert.InRange(Time.time - t0, 1f, 2f);
            // Any other packet sent puts the next one off.
            GameHarness.Frames(15);
            float sent = Time.time;
            Assert.True(net.SendPack(new SyncStageBonusWritePacket(0)));
            Assert.NotNull(first.WaitFor(CommandType.CommandCode5));
            Assert.InRange(Time.time - sent, 1f, 2f);

            // The server goes away; the tries to reach it fail until its successor is pointed at.
            first.Dispose();
            Assert.True(GameHarness.FramesUntil(() => !net.IsConnected()));
            Assert.False(net.IsLogin());
            GameHarness.Frames(30);
            Assert.False(net.IsConnected());
            net.SetNetAddrPort("127.0.0.1", second.Port);
            AnswerLogin(second, 78);
            Assert.Equal(78L, ProtocolHead.Uin);
        }
        finally
        {
            NetworkConstants.KEEP_LIVE_INTERVAL = keepLive;
            NetworkConstants.RECONNECT_INTERVAL = reconnect;
            Forget();
            first.Dispose();
            second.Dispose();
        }
    }

    [Fact]
    public void RequestStatusFollowsSendAndReply()
    {
        FakeGameServer server = LogIn();
        int phone = RequestStatusManager.SyncPhoneNumRequest;
        try
        {
            // Online with nothing going out, the pages may take input.
            Assert.True(GameHarness.FramesUntil(() => !RequestStatusManager.IsNetworkBusy()));

            // Sent: pending; the reply with result 1 stores the number.
            RequestStatusManager.SendPhoneNumSync(13800001111L);
            Assert.True(RequestStatusManager.IsPending(phone));
            Assert.Equal(13800001111L, server.WaitFor(CommandType.CommandCode104).Body().Read(0L));
            server.Send(CommandType.CommandCode105, s => { s.Write((byte)1); s.Write(13800001111L); });
            // (The account's callback handler, once a frame has made it, shows the outcome and
            // takes the status back to idle, so the stored number and the result are what stay.)
            Assert.True(GameHarness.FramesUntil(() => AccountGeneralLogic.GetPhoneNum() == "13800001111"));

            // A reply nobody waits for changes nothing.
            server.Send(CommandType.CommandCode105, s => { s.Write((byte)3); s.Write(0L); });
            server.Send(CommandType.CommandCode77, s => s.Write((short)21));
            Assert.True(GameHarness.FramesUntil(() => FriendGeneralLogicV2.GetPageIndex() == 21));
            Assert.NotEqual(3, RequestStatusManager.GetValue(phone));

            // Any other result: refused, with the result kept.
            RequestStatusManager.SetIdle(phone);
            RequestStatusManager.SendPhoneNumSync(13800002222L);
            server.Send(CommandType.CommandCode105, s => { s.Write((byte)3); s.Write(0L); });
            Assert.True(GameHarness.FramesUntil(() => RequestStatusManager.GetValue(phone) == 3));

            // Offline the send fails and the status stays.
            RequestStatusManager.SetIdle(phone);
            MonoNetworkManagerV2.GetInstance().Logout();
            RequestStatusManager.SendPhoneNumSync(13800003333L);
            Assert.True(RequestStatusManager.IsIdle(phone));
        }
        finally
        {
            Forget();
            server.Dispose();
        }
    }

    [Fact]
    public void ReadingPastTheEndAndAnOverlongStringAreRefused()
    {
        byte[] buffer = new byte[16];
        WriteStream w = new WriteStream(buffer, (uint)buffer.Length);
        w.Write((short)5);
        w.Write(Encoding.UTF8.GetBytes("hello"));
        w.Write(0x01020304);

        // The given length counts, not the array's: 5 bytes leave no room for an int after a short.
        ReadStream r = new ReadStream(buffer, 5);
        r.Read((short)0);
        Assert.Throws<Exception>(() => r.Read(0));
        Assert.Equal(2u, r.GetPosition());

        // A string longer than its size is refused on reading and on setting.
        r = new ReadStream(buffer, w.GetPosition());
        Assert.Throws<Exception>(() => r.Read(new DATA_STRING(4)));
        r.ResetPosition();
        Assert.Equal(5, r.Read(new DATA_STRING(5)).GetLength());
        Assert.Equal(0x01020304, r.Read(0));
        Assert.Throws<Exception>(() => r.Read((byte)0));
        DATA_STRING text = new DATA_STRING(4);
        text.SetData(new byte[] { 1, 2 }, 2);
        Assert.Throws<Exception>(() => text.SetData(new byte[5], 5));
        Assert.Equal(2, text.GetLength());

        // A body shorter than its packet reads is no packet.
        Assert.Null(NetworkOperation.UnpackPacket(Message(CommandType.CommandCode77, s => s.Write((byte)1))));
    }
}

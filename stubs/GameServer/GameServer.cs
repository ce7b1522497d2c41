// Stand-in for the game's server: not a rebuilt server. It listens on loopback, cuts what arrives
// by the game's framing, logs each command and answers only what the start needs to reach the
// main menu and go through the tutorial, computed from what the client sent and what it keeps
// while it runs: the login (a player id for each uuid, new for one it has not seen), the register
// request (bind an account name to the player, or log in to a bound one), the player data the
// index waits on (the player's pack, suit, pack room and data with the story progress; a new
// player's plainest data and a starting pack of the first weapon, costume and role of the item
// data, worn as its first suit), the story progress and suits the client sets (kept), the client's
// pack-room request (answered with the room kept: it takes no payment) and the sign-in bonus that
// the main menu's start-up steps wait on (given). Every other command is logged and left
// unanswered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public sealed class GameServer : IDisposable
{
    readonly TcpListener _listener;
    readonly Dictionary<string, long> _players = new Dictionary<string, long>();
    readonly Dictionary<string, Tuple<string, string>> _accounts = new Dictionary<string, Tuple<string, string>>();
    readonly Dictionary<long, int> _storyProgress = new Dictionary<long, int>();
    // Each player's pack (item meta ids, the uid of each its place plus 1) and suits (by suit
    // number, the eight slots' uids).
    readonly Dictionary<long, int[]> _packs = new Dictionary<long, int[]>();
    readonly Dictionary<long, Dictionary<int, int[]>> _suits = new Dictionary<long, Dictionary<int, int[]>>();
    readonly Action<string> _log;
    readonly int[] _startingPack;
    long _nextPlayerId = 10001;
    // The least pack room the client takes.
    const short PackRoom = 30;

    public int Port { get; }

    public GameServer(int port, Action<string> log)
    {
        _log = log;
        // The first weapon, costume and role of the item data, by their meta ids (costumes from
        // 1000, roles from 4000).
        _startingPack = new[] { FirstId("WeaponData"), 1000 + FirstId("CostumeData"), 4000 + FirstId("RoleData") };
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        new Thread(Accept) { IsBackground = true }.Start();
    }

    void Accept()
    {
        try
        {
            while (true)
            {
                TcpClient client = _listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                long playerId = ProtocolHead.InvalidUid;
                byte[] msg;
                while ((msg = GameFraming.ReadMessage(stream)) != null)
                {
                    short cmd = ProtocolHead.ReadCmd(msg);
                    _log("cmd " + cmd + " from player " + ProtocolHead.ReadId(msg));
                    byte[] reply = Answer(cmd, GameFraming.Body(msg), ref playerId);
                    if (reply != null) stream.Write(reply, 0, reply.Length);
                }
            }
            catch (IOException) { }
        }
    }

    byte[] Answer(short cmd, ReadStream body, ref long playerId)
    {
        if (cmd == CommandType.CommandCode1)
        {
            string uuid = GameFraming.ReadText(body, 50);
            playerId = PlayerFor(uuid);
            _log("login of " + uuid + ": player " + playerId);
            // The player id goes in the header, the uuid in the body.
            return GameFraming.Frame(CommandType.CommandCode1, playerId, s => s.Write(GameFraming.Text(uuid, 50)));
        }
        if (cmd == CommandType.CommandCode3)
        {
            byte subType = body.Read((byte)0);
            string name = GameFraming.ReadText(body, 50);
            string passwordHash = GameFraming.ReadText(body, 64);
            byte result;
            string uuid;
            lock (_players)
            {
                uuid = UuidOf(playerId);
                Tuple<string, string> account;
                if (subType == RegisterWritePacket.mlb)
                {
                    // Binding a name to this player: refused, as a taken name, when it is empty or
                    // bound already.
                    result = name.Length == 0 || _accounts.ContainsKey(name) || uuid == null ? (byte)1 : (byte)3;
                    if (result == 3) _accounts[name] = Tuple.Create(passwordHash, uuid);
                }
                else if (_accounts.TryGetValue(name, out account) && account.Item1 == passwordHash)
                {
                    // Logging in to a bound name: its player comes back.
                    result = 4;
                    uuid = account.Item2;
                }
                else result = 2;
            }
            long id = uuid == null ? 0 : PlayerFor(uuid);
            _log("register " + subType + " of " + name + ": result " + result);
            return GameFraming.Frame(CommandType.CommandCode4, playerId, s =>
            {
                s.Write(result);
                s.Write(id);
                s.Write(GameFraming.Text(uuid ?? string.Empty, 50));
                s.Write((int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
            });
        }
        if (cmd == CommandType.CommandCode56)
        {
            int[] pack;
            Dictionary<int, int[]> suits;
            int story;
            lock (_players)
            {
                pack = _packs[playerId];
                suits = new Dictionary<int, int[]>(_suits[playerId]);
                story = _storyProgress[playerId];
            }
            // The pack (replacing the client's), the suits, the pack room, then the player's data,
            // on which the index goes on.
            byte[] packData = GameFraming.Frame(CommandType.CommandCode59, playerId, s =>
            {
                s.Write((byte)1);
                s.Write((short)pack.Length);
                for (int i = 0; i < pack.Length; i++)
                {
                    s.Write(i + 1); s.Write(pack[i]); s.Write((short)1); s.Write(0);
                    s.Write((byte)0); s.Write((byte)1); s.Write((byte)0);
                }
            });
            byte[] suitData = GameFraming.Frame(CommandType.CommandCode141, playerId, s =>
            {
                s.Write((byte)0);
                s.Write((byte)suits.Count);
                foreach (KeyValuePair<int, int[]> suit in suits)
                {
                    s.Write((byte)suit.Key);
                    s.Write((byte)suit.Value.Length);
                    s.Write((byte)suit.Value.Length);
                    foreach (int uid in suit.Value) s.Write(uid);
                }
            });
            return packData.Concat(suitData).Concat(GameFraming.Frame(CommandType.CommandCode74, playerId, s => s.Write(PackRoom))).Concat(GameFraming.Frame(CommandType.CommandCode57, playerId, s =>
            {
                s.Write(PlayerGeneralLogicDataV2.InitialLevel);
                s.Write(PlayerGeneralLogicDataV2.InitialExpForNextLevel);
                s.Write(PlayerGeneralLogicDataV2.InitialHardCoinNum);
                s.Write(PlayerGeneralLogicDataV2.InitialSoftCoinNum);
                s.Write(PlayerGeneralLogicDataV2.InitialFriendPoint);
                s.Write(GameFraming.Text(PlayerGeneralLogicDataV2.InitialNickName, GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
                s.Write(story);
            })).ToArray();
        }
        if (cmd == CommandType.CommandCode18)
        {
            int progress = body.Read(0);
            lock (_players) _storyProgress[playerId] = progress;
            _log("story progress of player " + playerId + ": " + progress);
            return null;
        }
        if (cmd == CommandType.CommandCode141)
        {
            // The suits the client changed, sent by their numbers less 1.
            SyncEquipedItemExPacket sent = new SyncEquipedItemExPacket();
            sent.Deserialize(body);
            int[,] uids = sent.GetEquipUids();
            lock (_players)
                for (int i = 0; i < sent.GetSuitCount(); i++)
                    _suits[playerId][sent.GetSuitIds()[i] + 1] = Enumerable.Range(0, uids.GetLength(1)).Select(k => uids[i, k]).ToArray();
            return null;
        }
        if (cmd == CommandType.CommandCode74)
            return GameFraming.Frame(CommandType.CommandCode74, playerId, s => s.Write(PackRoom));
        if (cmd == CommandType.CommandCode20)
        {
            // Today's sign-in bonus, asked for from the main menu's sign-in dialog: given.
            _log("daily bonus of player " + playerId + ": given");
            return GameFraming.Frame(CommandType.CommandCode20, playerId, s => s.Write((byte)GetDailyBonusPacket.ResultSuccess));
        }
        return null;
    }

    long PlayerFor(string uuid)
    {
        lock (_players)
        {
            long id;
            if (!_players.TryGetValue(uuid, out id))
            {
                id = _nextPlayerId++;
                _players[uuid] = id;
                // A new player: no story yet, the starting pack, worn as the first suit (costume,
                // weapon, no second or third weapon or passives, role).
                _storyProgress[id] = 0;
                _packs[id] = _startingPack;
                _suits[id] = new Dictionary<int, int[]> { { 1, new[] { 2, 1, 0, 0, 0, 0, 0, 3 } } };
            }
            return id;
        }
    }

    string UuidOf(long playerId)
    {
        foreach (KeyValuePair<string, long> player in _players)
            if (player.Value == playerId) return player.Key;
        return null;
    }

    // The id of the first row of a data table of the game's Resources.
    static int FirstId(string table)
    {
        return int.Parse(((UnityEngine.TextAsset)UnityEngine.Resources.Load("Data/" + table)).text.Split('\n')[1].Split('\t')[0]);
    }

    public void Dispose()
    {
        _listener.Stop();
    }

    // Listens at the port that Assets/Resources/Data/ServerData.txt names (the folder given, or the
    // one below the current directory) until it is stopped.
    public static void Main(string[] args)
    {
        string resources = args.Length > 0 ? args[0] : Path.Combine("Assets", "Resources");
        Environment.SetEnvironmentVariable("UNITY_RESOURCES_ROOT", Path.GetFullPath(resources));
        SimpleJSON.JSONNode servers = SimpleJSON.JSON.Parse(File.ReadAllText(Path.Combine(resources, "Data", "ServerData.txt")))["servers"];
        using (GameServer server = new GameServer(servers[0]["server_port"].AsInt, line => Console.WriteLine("[server] " + line)))
        {
            Console.WriteLine("[server] listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

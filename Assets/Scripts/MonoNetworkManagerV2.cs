using UnityEngine;
using System;
using System.Net;
using System.Collections.Generic;
using ZYZ.SystemEx.NetEx.SocketsEx;

/// <summary>
/// Keeps the one connection to the game server: connects to the address that ServerGeneralLogic
/// (or a GetConnSvrInfo redirect) gives, logs in, sends packets, cuts what arrives into messages
/// for PacketCallbackManager, keeps the link alive and reconnects when it drops.
/// </summary>
[Serializable]
public class MonoNetworkManagerV2 : MonoBehaviour
{
	private static MonoNetworkManagerV2 _instance;

	private static bool _handlersInitialized;

	private NetworkCallbackService _service;

	private SocketClient _client;

	private string _netAddr;

	private int _netPort;

	private bool _netAddrSet;

	private string _uuid = string.Empty;

	private bool _autoLogin;

	// Set while the player wants to be online: from Connect until Logout.
	private bool _keepOnline;

	private bool _connecting;

	private bool _connected;

	private bool _loginSent;

	// Socket events arrive on worker threads; Update handles them on the main thread.
	private volatile bool _connectedEvent;

	private volatile bool _lostEvent;

	private List<byte> _recvBuffer = new List<byte>();

	private float _lastSendTime;

	// Packets handed to the socket whose send has not finished yet.
	private int _pendingSends;

	private float _reconnectTime;

	public static MonoNetworkManagerV2 GetInstance()
	{
		if (_instance == null)
		{
			GameObject go = GameObject.Find("NetworkManagerV2");
			if (go == null)
			{
				go = new GameObject("NetworkManagerV2");
				go.tag = "NetworkManagerV2";
			}
			_instance = go.GetComponent(typeof(MonoNetworkManagerV2)) as MonoNetworkManagerV2;
			if (_instance == null)
			{
				_instance = go.AddComponent(typeof(MonoNetworkManagerV2)) as MonoNetworkManagerV2;
			}
		}
		return _instance;
	}

	public virtual void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		if (!_handlersInitialized)
		{
			PacketCallbackManager.GetInstance().InitializeHandlers();
			_handlersInitialized = true;
		}
	}

	public virtual void Update()
	{
		if (_connectedEvent)
		{
			_connectedEvent = false;
			_connecting = false;
			_connected = true;
			_lastSendTime = Time.time;
			if (_autoLogin || _uuid.Length > 0)
			{
				Login();
			}
		}
		if (_lostEvent)
		{
			_lostEvent = false;
			CloseConnection();
			_reconnectTime = Time.time + NetworkConstants.RECONNECT_INTERVAL;
		}

		PacketCallbackManager.GetInstance().ProcessPacketQueue();

		if (IsLogin() && Time.time - _lastSendTime >= NetworkConstants.KEEP_LIVE_INTERVAL)
		{
			SendPack(new KeepLivePacket());
		}
		if (_keepOnline && !_connected && !_connecting && Time.time >= _reconnectTime)
		{
			Connect();
		}
	}

	/// <summary>
	/// The address of a redirect; it is used by the next Connect instead of the server list.
	/// </summary>
	public virtual bool SetNetAddrPort(string address, int port)
	{
		if (string.IsNullOrEmpty(address) || port <= 0 || port > 65535)
		{
			return false;
		}
		_netAddr = address;
		_netPort = port;
		_netAddrSet = true;
		return true;
	}

	public virtual void SetAutoLoginFlag(bool flag)
	{
		_autoLogin = flag;
	}

	/// <summary>
	/// Sets the account to log in with and logs in at once when connected.
	/// </summary>
	public virtual void SetUUID(string uuid)
	{
		_uuid = uuid == null ? string.Empty : uuid;
		if (_connected && _uuid.Length > 0)
		{
			_loginSent = false;
			Login();
		}
	}

	public virtual void SetUUIDOnly(string uuid)
	{
		_uuid = uuid == null ? string.Empty : uuid;
	}

	/// <summary>
	/// Starts connecting unless connected or connecting already; when connected but not logged
	/// in, it logs in.
	/// </summary>
	public virtual void Connect()
	{
		_keepOnline = true;
		if (_connected)
		{
			if (!_loginSent)
			{
				Login();
			}
			return;
		}
		if (_connecting)
		{
			return;
		}

		string address = _netAddrSet ? _netAddr : ServerGeneralLogic.GetServerAddress();
		int port = _netAddrSet ? _netPort : ServerGeneralLogic.GetServerPort();
		IPAddress ip;
		try
		{
			if (!IPAddress.TryParse(address, out ip))
			{
				ip = Dns.GetHostAddresses(address)[0];
			}
		}
		catch (Exception e)
		{
			SuperDebug.LogError(1, "Connect: cannot resolve " + address + ": " + e.Message);
			_reconnectTime = Time.time + NetworkConstants.RECONNECT_INTERVAL;
			return;
		}

		lock (_recvBuffer)
		{
			_recvBuffer.Clear();
		}
		_connectedEvent = false;
		_lostEvent = false;
		// Events of a connection already closed find another service here and are dropped.
		NetworkCallbackService service = new NetworkCallbackService();
		service.FOnConnectedDelegate = delegate() { if (_service == service) _connectedEvent = true; };
		service.FOnRecvDelegate = delegate(byte[] data) { if (_service == service) OnRecv(data); };
		service.FOnSendDelegate = delegate() { if (_service == service) System.Threading.Interlocked.Decrement(ref _pendingSends); };
		service.FOnDisconnectDelegate = delegate() { if (_service == service) _lostEvent = true; };
		service.FOnExceptionDelegate = delegate(string type) { if (_service == service) _lostEvent = true; };
		_service = service;
		_client = new SocketClient(service);
		_client.AddConnector("NetworkManagerV2", new IPEndPoint(ip, port));
		_connecting = true;
		_client.Start();
	}

	public virtual void Logout()
	{
		Logout(true);
	}

	/// <summary>
	/// Closes the connection and ends the login. With clearUser false the account is kept, so the
	/// next Connect (to a redirect, for one) logs in again with it.
	/// </summary>
	public virtual void Logout(bool clearUser)
	{
		_keepOnline = false;
		CloseConnection();
		if (clearUser)
		{
			_uuid = string.Empty;
			_autoLogin = false;
			_netAddrSet = false;
		}
	}

	public virtual bool IsConnected()
	{
		return _connected;
	}

	/// <summary>
	/// Logged in: connected and the server has given this player its id.
	/// </summary>
	public virtual bool IsLogin()
	{
		return _connected && ProtocolHead.Uin != ProtocolHead.InvalidUid;
	}

	/// <summary>
	/// True while a packet sent is still going out; the pages wait for it before taking input.
	/// </summary>
	public virtual bool IsSending()
	{
		return _connected && _client != null && _pendingSends > 0;
	}

	public virtual bool SendPack(BaseNormalPacket packet)
	{
		if (!_connected || _client == null || packet == null)
		{
			return false;
		}
		SocketConnection[] connections = _client.GetConnections();
		if (connections.Length == 0)
		{
			return false;
		}
		byte[] bytes = NetworkOperation.SerializePacket(packet);
		if (bytes == null)
		{
			return false;
		}
		System.Threading.Interlocked.Increment(ref _pendingSends);
		connections[0].BeginSend(bytes);
		_lastSendTime = Time.time;
		return true;
	}

	public virtual void Destory()
	{
		Logout();
		_instance = null;
		Destroy(gameObject);
	}

	public virtual void OnApplicationQuit()
	{
		Logout();
	}

	private void Login()
	{
		if (_uuid.Length == 0)
		{
			_uuid = PlayerGeneralLogicV2.GetUuid();
		}
		if (string.IsNullOrEmpty(_uuid))
		{
			return;
		}
		PlayerLoginPacket packet = new PlayerLoginPacket(_uuid, NetworkConstants.DEVICE_TYPE_ANDROID, GlobalVars.GetVersionCode(), SystemInfo.deviceModel, AccountGeneralLogic.GetTokenTimeStamp());
		_loginSent = SendPack(packet);
	}

	private void CloseConnection()
	{
		SocketClient client = _client;
		_client = null;
		_service = null;
		_connected = false;
		_connecting = false;
		_loginSent = false;
		_pendingSends = 0;
		ProtocolHead.Uin = ProtocolHead.InvalidUid;
		if (client != null)
		{
			client.Stop();
		}
	}

	/// <summary>
	/// Joins the chunks and hands on each whole message; the first 4 bytes of a message give its
	/// full length.
	/// </summary>
	private void OnRecv(byte[] data)
	{
		lock (_recvBuffer)
		{
			_recvBuffer.AddRange(data);
			while (_recvBuffer.Count >= ProtocolHead.HeaderSize)
			{
				byte[] head = _recvBuffer.GetRange(0, ProtocolHead.HeaderSize).ToArray();
				int len = ProtocolHead.ReadLength(head);
				if (len < ProtocolHead.HeaderSize || len > NetworkConstants.PACKAGE_MAX_LENGTH)
				{
					SuperDebug.LogError(1, "Bad message length: " + len);
					_recvBuffer.Clear();
					_lostEvent = true;
					return;
				}
				if (_recvBuffer.Count < len)
				{
					return;
				}
				byte[] msg = _recvBuffer.GetRange(0, len).ToArray();
				_recvBuffer.RemoveRange(0, len);
				try
				{
					BaseNormalPacket packet = NetworkOperation.UnpackPacket(msg);
					if (packet != null)
					{
						PacketCallbackManager.GetInstance().EnqueuePacket(packet);
					}
				}
				catch (Exception e)
				{
					// A message of an unknown command is dropped; the ones after it still count.
					SuperDebug.LogError(1, "UnPack failed: " + e.Message);
				}
			}
		}
	}
}

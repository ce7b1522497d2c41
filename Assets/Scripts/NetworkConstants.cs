using System;

/// <summary>
/// Network settings shared by the network manager and the loaders.
/// </summary>
[Serializable]
public class NetworkConstants
{
	/// <summary>
	/// Largest message, header included, that is packed or accepted.
	/// </summary>
	[NonSerialized]
	public static int PACKAGE_MAX_LENGTH = 65536;

	/// <summary>
	/// Host of the asset bundle and update downloads.
	/// </summary>
	[NonSerialized]
	public static string ServerHost = "localhost";

	[NonSerialized]
	public static string update_server_domain = "localhost";

	/// <summary>
	/// Device type sent at login.
	/// </summary>
	[NonSerialized]
	public static byte DEVICE_TYPE_ANDROID = 1;

	/// <summary>
	/// Seconds between keep-alive packets while logged in.
	/// </summary>
	[NonSerialized]
	public static float KEEP_LIVE_INTERVAL = 30f;

	/// <summary>
	/// Seconds to wait before reconnecting after a lost or failed connection.
	/// </summary>
	[NonSerialized]
	public static float RECONNECT_INTERVAL = 5f;
}

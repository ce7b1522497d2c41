/// <summary>
/// Switches the read checks of SafeList: while checkCheat is set, every read compares the value
/// with its salted hash and throws on a mismatch.
/// </summary>
public class SafeListConfig
{
	public static bool checkCheat = true;
}

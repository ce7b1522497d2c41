/// <summary>
/// Log categories of the server logic auto test, in the numbering of SuperDebug.
/// </summary>
public class SuperDebugType
{
    public const int SERVER_DEBUG = SuperDebug.AUTOTEST;
}

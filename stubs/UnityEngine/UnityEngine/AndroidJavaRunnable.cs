// Stand-in for Unity's player: UnityEngine.AndroidJavaRunnable, code handed to Java to run.
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();
}

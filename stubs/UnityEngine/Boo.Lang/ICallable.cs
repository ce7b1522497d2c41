// Stand-in for the Boo runtime that Unity's player ships: Boo.Lang.ICallable, a value that can be called.
namespace Boo.Lang
{
    public interface ICallable
    {
        object Call(object[] args);
    }
}

/// <summary>
/// The constants namespace that AudioData.cs imports. The constants it uses are global classes, so
/// the namespace declares nothing of its own.
/// </summary>
namespace ConstantVar
{
}

/// <summary>
/// The framework namespace that BasicPlayer.EquipmentEffects.cs imports. Its exception texts
/// (MoleExceptions) are a global class, so the namespace declares nothing of its own.
/// </summary>
namespace Mole
{
}

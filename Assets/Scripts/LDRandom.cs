using System;

/// <summary>
/// The random numbers of level design: a seeded generator, so the same seed rolls the same
/// drops again.
/// </summary>
[Serializable]
public class LDRandom
{
    [NonSerialized]
    private static System.Random _generator = new System.Random(1);

    public static void SetSeed(int seed)
    {
        _generator = new System.Random(seed);
    }

    // A seed for the next generator, drawn from the clock-seeded engine random.
    public static int Random()
    {
        return UnityEngine.Random.Range(0, int.MaxValue);
    }

    // A value in [0, 1).
    public static float Value()
    {
        return (float)_generator.NextDouble();
    }
}

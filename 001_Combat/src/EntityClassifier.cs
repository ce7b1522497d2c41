using System;

/// <summary>
/// Tells whether an entity class (what GetClass answers) is one class or one of a list of
/// classes. The class is compared whole, without masking it down to its kind.
/// </summary>
[Serializable]
public class EntityClassifier
{
    public static bool IsOfClass(int entityClass, int targetClass)
    {
        return entityClass == targetClass;
    }

    // A null list holds no class.
    public static bool IsOfClass(int entityClass, int[] targetClasses)
    {
        if (targetClasses == null)
        {
            return false;
        }
        for (int index = 0; index < targetClasses.Length; index++)
        {
            if (targetClasses[index] == entityClass)
            {
                return true;
            }
        }
        return false;
    }
}

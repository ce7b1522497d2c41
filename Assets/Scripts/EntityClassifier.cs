using System;

/// <summary>
/// Tells whether an entity class (what GetClass answers) is one class or one of a list of
/// classes. The class is compared whole, without masking it down to its kind; the NPC, player
/// and good categories stand for every class of their group.
/// </summary>
[Serializable]
public class EntityClassifier
{
    public static bool IsOfClass(int entityClass, int targetClass)
    {
        if (entityClass == targetClass)
        {
            return true;
        }
        if (targetClass == EntityData.NpcCategory || targetClass == EntityData.ENTITY_TYPE_NPC)
        {
            return Array.IndexOf(EntityData.entityGroupMonsters, entityClass) >= 0;
        }
        if (targetClass == EntityData.PlayerCategory)
        {
            return Array.IndexOf(EntityData.entityGroupPlayers, entityClass) >= 0;
        }
        if (targetClass == EntityData.GOOD_TYPE_ID)
        {
            return Array.IndexOf(StaticObjectData.entityGroupGoods, entityClass) >= 0;
        }
        return false;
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
            if (IsOfClass(entityClass, targetClasses[index]))
            {
                return true;
            }
        }
        return false;
    }
}

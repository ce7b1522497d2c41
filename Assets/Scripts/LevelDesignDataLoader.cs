/*
 * Provides a serializable class whose static Initialize entry point has an empty body.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelDesignDataLoader
{
    public static void Initialize()
    {

	}
}

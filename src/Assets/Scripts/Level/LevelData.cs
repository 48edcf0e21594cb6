/*
 * Holds a single shared level progress state.
 */
using UnityEngine;

[SerializeField]
public class LevelData
{
    /// <summary>
    /// Static, so one value shared by all instances.
    /// </summary>
    public static LevelStatus levelStatus;

    public enum LevelStatus
    {
        UnfinishLevel,
        CurrentLevel,
        FinishLevel
    }
}

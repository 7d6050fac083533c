/*
 * Counts levels up from 1 and passes each new level to static OnLevelUp listeners, so the first
 * call sends 2.
 */
using System;
using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
    public static event Action<int> OnLevelUp;

    [SerializeField]
    int _level = 1;

    public void LevelUp()
    {
        _level++;
        if (OnLevelUp != null)
            OnLevelUp(_level);
    }
}

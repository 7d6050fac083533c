using System;
using UnityEngine;

public class GTAQuestSystem : MonoBehaviour
{
    public static GTAQuestSystem inst;

    public static event Action<bool> OnQuestCompleted;

    public int CurrentQuestID;

    void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// Ends the current quest; on success the next one becomes current.
    /// </summary>
    public void CompleteQuest(bool result)
    {
        if (result)
            CurrentQuestID++;
        if (OnQuestCompleted != null)
            OnQuestCompleted(result);
    }
}

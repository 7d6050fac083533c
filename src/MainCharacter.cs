using System;
using UnityEngine;

namespace MainCharacter
{
    /// <summary>
    /// The chosen hero's ID, saved in PlayerPrefs; -1 when none was chosen.
    /// </summary>
    public static class StaticParams
    {
        const string CharIDKey = "CharID";

        public static event Action onCharChanged;

        public static int GetCharID()
        {
            return PlayerPrefs.GetInt(CharIDKey, -1);
        }

        public static void SetCharID(int id)
        {
            PlayerPrefs.SetInt(CharIDKey, id);
            PlayerPrefs.Save();
            if (onCharChanged != null)
                onCharChanged();
        }
    }
}

using UnityEngine;

public class AppInfo : MonoBehaviour
{
    public static AppInfo Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// True stops game time, false runs it.
    /// </summary>
    public bool Pause
    {
        get { return Time.timeScale == 0; }
        set { Time.timeScale = value ? 0 : 1; }
    }
}

/*
 * Clears AppInfo's pause flag at start and sets it again after unpauseTime seconds through Invoke.
 */
using UnityEngine;

public class ShortUnpausePauseDH : MonoBehaviour
{
    [SerializeField]
    float unpauseTime;
    void Start()
    {
        Unpause();
        Invoke("Pause", unpauseTime);
    }

    void Unpause()
    {
        AppInfo.Instance.Pause = false;
    }

    void Pause()
    {
        AppInfo.Instance.Pause = true;
    }
}

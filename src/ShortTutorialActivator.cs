/*
 * Base trigger for a short tutorial. Once ready is set, which here happens on any level-up from
 * AchievementsManager, Update asks FirstExpirienceController to start _tutorialType while
 * Condition holds. It removes the component once the controller reports that tutorial as done. The
 * subclasses override Condition and Awake.
 */
using UnityEngine;

public class ShortTutorialActivator : MonoBehaviour
{
    [SerializeField]
    protected ShortTutorialType _tutorialType;

    protected FirstExpirienceController FEC;

    protected bool ready;
    protected bool activated;

    protected virtual void Awake()
    {
        FEC = FindObjectOfType<FirstExpirienceController>();
        AchievementsManager.OnLevelUp += SetReady;
    }

    private void OnDestroy()
    {
        AchievementsManager.OnLevelUp -= SetReady;
    }

    protected virtual void Update()
    {
        if (FEC.GetProgress(_tutorialType))
            Destroy(this);

        if (ready && !activated && Condition())
        {
            // Stores StartTutorial's result, so a refused start is tried again on later frames.
            activated = FEC.StartTutorial(_tutorialType);
        }
    }

    protected virtual bool Condition()
    {
        return GTAUIManager.Instance.UIType == UIPanelState.Idle ||
            GTAUIManager.Instance.UIType == UIPanelState.fight || GTAUIManager.Instance.UIType == UIPanelState.inCar;
    }


    private void SetReady(int level)
    {
        ready = true;
    }

}

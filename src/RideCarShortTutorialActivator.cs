/*
 * Trigger for the ride-car tutorial, ready from Awake, that fires when the UI enters the in-car
 * panel state.
 */
using UnityEngine;

public class RideCarShortTutorialActivator : ShortTutorialActivator
{
    protected override void Awake()
    {
        FEC = FindObjectOfType<FirstExpirienceController>();
        ready = true;
    }

    protected override bool Condition()
    {
        return GTAUIManager.Instance.UIType == UIPanelState.inCar;
    }
}

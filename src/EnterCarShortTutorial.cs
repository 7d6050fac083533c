/*
 * Trigger for the enter-car tutorial. Start hides the car-enter button and marks the activator
 * ready, and the tutorial starts once that button becomes active again; Awake skips the base
 * level-up subscription.
 */
using UnityEngine;

public class EnterCarShortTutorial : ShortTutorialActivator
{
    protected override void Awake()
    {
        FEC = FindObjectOfType<FirstExpirienceController>();
    }

    void Start ()
    {
        if (GTAUIManager.Instance.UIElementToButton(UIElement.carEnterButton))
        {
            GTAUIManager.Instance.UIElementToButton(UIElement.carEnterButton).gameObject.SetActive(false);
        }
        ready = true;
    }

    protected override void Update()
    {
        // Once the controller reports this tutorial as done, the component removes itself.
        if (FEC.GetProgress(_tutorialType))
            Destroy(this);
        if (ready && !activated && Condition())
        {
            activated = FEC.StartTutorial(_tutorialType);
        }
    }

    protected override bool Condition()
    {
        bool cond = false;
        if (GTAUIManager.Instance.UIElementToButton(UIElement.carEnterButton) != null)
        {
            cond = GTAUIManager.Instance.UIElementToButton(UIElement.carEnterButton).gameObject.activeSelf;
        }
        return cond;
    }
}

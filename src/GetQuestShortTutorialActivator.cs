/*
 * Trigger for the quest tutorial, ready from Awake. Its condition needs the quest button to be
 * active in the hierarchy and the current quest ID to be at least fromQuest.
 */
using UnityEngine;

public class GetQuestShortTutorialActivator : ShortTutorialActivator
{
    [SerializeField]
    int fromQuest = 1;

    protected override void Awake()
    {
        FEC = FindObjectOfType<FirstExpirienceController>();
        ready = true;
    }

    protected override bool Condition()
    {
        var questButton = GTAUIManager.Instance.UIElementToButton(UIElement.questButton);

        return questButton.gameObject.activeInHierarchy && GTAQuestSystem.inst.CurrentQuestID >= fromQuest;
    }
}

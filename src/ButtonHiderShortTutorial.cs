/*
 * At start, maps each listed UI element to its managed button through GTAUIManager and asks the
 * sibling ShortTutorialStep's tutorial UI to hide it; RequireComponent guarantees that step
 * exists.
 */
using UnityEngine;

[RequireComponent(typeof(ShortTutorialStep))]
public class ButtonHiderShortTutorial : MonoBehaviour
{
    ShortTutorialStep shortTutorialStep;

    [SerializeField]
    System.Collections.Generic.List<UIElement> elementsToHide = new System.Collections.Generic.List<UIElement>();

    void Start()
    {
        shortTutorialStep = GetComponent<ShortTutorialStep>();

        foreach (UIElement toHide in elementsToHide)
        {
            UIManagebleElement u_elem = GTAUIManager.Instance.UIElementToButton(toHide);
            shortTutorialStep._tutorialUI.HideElement(u_elem);
        }
    }
}

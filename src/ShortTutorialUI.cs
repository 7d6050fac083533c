/*
 * Builds a step's overlay as children of its own transform. Animation copies are placed by screen
 * percentages, and title copies sit on or above an element fetched from GTAUIManager. Elements
 * hidden through HideElement are switched back on when the overlay is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The on-screen part of a tutorial step: animations, titles, and elements hidden while it lasts.
/// </summary>
public class ShortTutorialUI : MonoBehaviour
{
    [SerializeField]
    Text _titlePrefab;

    [SerializeField]
    Vector3 _besideOffset = new Vector3(0, 80, 0);

    List<UIManagebleElement> _hiddenElements = new List<UIManagebleElement>();

    public void AddCustomAnimation(RectTransform prefab, float x, float y)
    {
        RectTransform customAnimation = Instantiate(prefab, transform);
        // x and y are percentages of the screen; on a 1920 by 1080 screen, 50 and 30 give (960,
        // 324, 0).
        customAnimation.position = new Vector3(Screen.width * x / 100f, Screen.height * y / 100f, 0);
    }

    public void HideElement(UIManagebleElement element)
    {
        element.gameObject.SetActive(false);
        _hiddenElements.Add(element);
    }

    public void AddTitle(UIElement element, string text, bool inside)
    {
        // The element must be registered with GTAUIManager, because UIElementToButton returns null
        // for a missing one.
        Transform target = GTAUIManager.Instance.UIElementToButton(element).transform;
        Text title = Instantiate(_titlePrefab, transform);
        title.text = text;
        // With the default offset, a title beside an element at (500, 200, 0) lands at (500, 280,
        // 0).
        title.transform.position = inside ? target.position : target.position + _besideOffset;
    }

    void OnDestroy()
    {
        foreach (UIManagebleElement element in _hiddenElements)
        {
            // Hidden elements destroyed in the meantime test false and are skipped; all the others
            // are switched back on.
            if (element)
                element.gameObject.SetActive(true);
        }
    }
}

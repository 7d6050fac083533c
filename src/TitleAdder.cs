/*
 * At start, adds a title to each listed UI element through the sibling ShortTutorialStep's
 * tutorial UI, pairing elements and TitleSettings by index.
 */
using UnityEngine;

public class TitleAdder : MonoBehaviour
{
    [SerializeField]
    public UIElement[] elementsToAddTitle = new UIElement[0];

    [SerializeField]
    public TitleSettings[] titleSettings = new TitleSettings[0];

    [System.Serializable]
    public class TitleSettings
    {
        public bool inside;
        public string titleText = string.Empty;
    }
    void Start()
    {
        ShortTutorialUI content = GetComponent<ShortTutorialStep>()._tutorialUI;
        // titleSettings needs at least as many entries as elementsToAddTitle.
        for (int i = 0; i < elementsToAddTitle.Length; i++)
        {
            content.AddTitle(elementsToAddTitle[i], titleSettings[i].titleText, titleSettings[i].inside);
        }
    }
}

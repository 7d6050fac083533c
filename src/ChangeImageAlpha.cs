/*
 * Sets the alpha of listed UI elements, pairing each element with the AlphaSettings at the same
 * index. Start applies every setting once, and Update reapplies only those marked forceMode, every
 * frame. Each element is resolved through GTAUIManager to its managed object. Its Image is used if
 * present, otherwise its Text, and the RGB values stay unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImageAlpha : MonoBehaviour
{
    [SerializeField]
    public UIElement[] elementsToChangeAlpha = new UIElement[0];
    [SerializeField]
    public AlphaSettings[] alphaSettings = new AlphaSettings[0];

    [System.Serializable]
    public class AlphaSettings
    {
        public float alpha;
        /// <summary>
        /// Can only switch the Image or Text component on; it never switches one off.
        /// </summary>
        public bool activateIfInactive;
        /// <summary>
        /// When true, the alpha is written again every frame in Update, not only at Start.
        /// </summary>
        public bool forceMode;
    }

    void Start()
    {
        // alphaSettings needs at least as many entries as elementsToChangeAlpha, because both are
        // read with the same index.
        for (int i = 0; i < elementsToChangeAlpha.Length; i++)
        {
            UIManagebleElement elementToChange = GTAUIManager.Instance.UIElementToButton(elementsToChangeAlpha[i]);
            if (elementToChange != null)
            {
                Image image = elementToChange.GetComponent<Image>();
                if (image != null)
                {
                    image.color = new Color(image.color.r, image.color.g, image.color.b, alphaSettings[i].alpha);
                    if (alphaSettings[i].activateIfInactive)
                        image.enabled = true;
                }
                else
                {
                    // Text is only a fallback, so an element that has an Image never has its Text
                    // changed.
                    Text text = elementToChange.GetComponent<Text>();
                    if (text != null)
                    {
                        text.color = new Color(text.color.r, text.color.g, text.color.b, alphaSettings[i].alpha);
                        if (alphaSettings[i].activateIfInactive)
                            text.enabled = true;
                    }
                }
            }
        }
    }

    void Update()
    {
        for (int i = 0; i < elementsToChangeAlpha.Length; i++)
        {
            if (alphaSettings[i].forceMode)
            {
                UIManagebleElement elementToChange = GTAUIManager.Instance.UIElementToButton(elementsToChangeAlpha[i]);
                if (elementToChange != null)
                {
                    Image image = elementToChange.GetComponent<Image>();
                    if (image != null)
                    {
                        image.color = new Color(image.color.r, image.color.g, image.color.b, alphaSettings[i].alpha);
                        if (alphaSettings[i].activateIfInactive)
                            image.enabled = true;
                    }
                    else
                    {
                        Text text = elementToChange.GetComponent<Text>();
                        if (text != null)
                        {
                            text.color = new Color(text.color.r, text.color.g, text.color.b, alphaSettings[i].alpha);
                            if (alphaSettings[i].activateIfInactive)
                                text.enabled = true;
                        }
                    }
                }
            }
        }
    }
}

using UnityEngine;

public class GTAUIManager : MonoBehaviour
{
    public static GTAUIManager Instance;

    /// <summary>
    /// The panel on screen, set by whoever switches panels.
    /// </summary>
    public UIPanelState UIType;

    // The scene's elements, inactive ones too.
    [SerializeField]
    UIManagebleElement[] _elements = new UIManagebleElement[0];

    void Awake()
    {
        Instance = this;
    }

    public UIManagebleElement UIElementToButton(UIElement element)
    {
        foreach (UIManagebleElement managebleElement in _elements)
        {
            if (managebleElement != null && managebleElement.element == element)
                return managebleElement;
        }
        return null;
    }
}

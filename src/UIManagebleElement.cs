using UnityEngine;

/// <summary>
/// Marks a UI object as one of the elements GTAUIManager hands out.
/// </summary>
public class UIManagebleElement : MonoBehaviour
{
    public UIElement element;
}

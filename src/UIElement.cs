/// <summary>
/// The four UI elements that GTAUIManager hands out by value.
/// </summary>
public enum UIElement
{
    carEnterButton,
    hitButton,
    questButton,
    takeGun
}

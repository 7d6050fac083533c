/// <summary>
/// The three panels that GTAUIManager.UIType can name.
/// </summary>
public enum UIPanelState
{
    Idle,
    fight,
    inCar
}

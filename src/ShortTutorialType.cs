/// <summary>
/// The six short tutorial kinds. Each one selects a step asset and names its ShortTutorial_
/// progress key.
/// </summary>
public enum ShortTutorialType
{
    enterCar,
    rideCar,
    fight,
    getQuest,
    shoot,
    takeGun
}

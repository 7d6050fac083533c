using UnityEngine;

/// <summary>
/// One tutorial step shown on screen; the adders beside it dress it through its _tutorialUI.
/// </summary>
public class ShortTutorialStep : MonoBehaviour
{
    [SerializeField]
    ShortTutorialType _type;

    public ShortTutorialUI _tutorialUI;

    public ShortTutorialType TutorialType
    {
        get { return _type; }
    }
}

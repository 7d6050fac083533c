/*
 * Only one cloned step may be live at a time, and its destruction frees the slot. The per-type
 * flag stays in PlayerPrefs after the step is gone.
 */
using UnityEngine;

/// <summary>
/// Shows the short tutorial steps, one at a time, and records in PlayerPrefs which were shown.
/// </summary>
public class FirstExpirienceController : MonoBehaviour
{
    [SerializeField]
    ShortTutorialStep[] _steps = new ShortTutorialStep[0];

    ShortTutorialStep _currentStep;

    public bool StartTutorial(ShortTutorialType type)
    {
        if (_currentStep)
            return false;
        foreach (ShortTutorialStep step in _steps)
        {
            if (step.TutorialType == type)
            {
                _currentStep = Instantiate(step);
                // The key is ShortTutorial_ plus the type name, for example ShortTutorial_fight
                // set to 1. A type with no step asset saves nothing and returns false.
                PlayerPrefs.SetInt(ProgressKey(type), 1);
                PlayerPrefs.Save();
                return true;
            }
        }
        return false;
    }

    public bool GetProgress(ShortTutorialType type)
    {
        return PlayerPrefs.GetInt(ProgressKey(type)) == 1;
    }

    static string ProgressKey(ShortTutorialType type)
    {
        return "ShortTutorial_" + type;
    }
}

/*
 * At start, passes each prefab with its matching screen-percentage position to the tutorial UI of
 * the ShortTutorialStep on the same object.
 */
using UnityEngine;

public class AnimationAdder : MonoBehaviour
{
    [SerializeField]
    public RectTransform[] animationToAddPrefabs = new RectTransform[0];
    [SerializeField]
    public PositionSettings[] animationSettings = new PositionSettings[0];

    [System.Serializable]
    public class PositionSettings
    {
        public float xPresentOfScreen;
        public float yPresentOfScreen;
    }
    void Start()
    {
        ShortTutorialUI content = GetComponent<ShortTutorialStep>()._tutorialUI;
        // The arrays are paired by index, so animationSettings needs at least as many entries as
        // animationToAddPrefabs.
        for (int i = 0; i < animationToAddPrefabs.Length; i++)
        {
            content.AddCustomAnimation(animationToAddPrefabs[i], animationSettings[i].xPresentOfScreen, animationSettings[i].yPresentOfScreen);
        }
    }
}

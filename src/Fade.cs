using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour
{
    public Color startColor;
    private Image image;
    private Color defaultColor;
    public float fadeDuration = 1;
    public float initialDelay = 3;
    float timeLeft = 0.5f;

    void Start()
    {
        image = GetComponentInChildren<Image>();
        timeLeft = fadeDuration;
        image.color = startColor;
        defaultColor = image.color;
    }

    void Update()
    {
        // Waits initialDelay seconds, then lowers alpha so that a fade from full alpha takes
        // fadeDuration seconds; below 0.05 the object is destroyed.
        if (initialDelay > 0)
            initialDelay -= Time.deltaTime;
        else if (defaultColor.a > 0.05f)
        {
            defaultColor.a = Mathf.MoveTowards(defaultColor.a, 0, Time.deltaTime / fadeDuration);
            image.color = defaultColor;
        }
        else Destroy(gameObject);
    }
}

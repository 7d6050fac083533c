/*
 * Pulses the alpha of a NicerOutline on the same object with a triangle wave in unscaled time,
 * keeping its starting RGB.
 */
using UnityEngine;
using System.Collections;

public class OutlineAnimator : MonoBehaviour
{
    UnityEngine.UI.Extensions.NicerOutline _outline;
    float frequency = 3, amplitude = 2;
    void Start()
    {
        _outline = GetComponent<UnityEngine.UI.Extensions.NicerOutline>();
        StartCoroutine("AnimateOutline");
    }

    IEnumerator AnimateOutline()
    {
        float time = 0;

        float r = _outline.effectColor.r, g = _outline.effectColor.g, b = _outline.effectColor.b;
        while (time >= 0)
        {
            float repeatedTime = Mathf.Repeat(time, amplitude);
            // Alpha rises from 0 to 1 over the first half of each cycle of amplitude seconds, then
            // falls back; with amplitude 2, t=0.5 and t=1.5 both give 0.5.
            float alpha = repeatedTime < amplitude / 2f ? repeatedTime * 2f / amplitude : 2f - repeatedTime * 2f / amplitude;

            _outline.effectColor = new Color(r, g, b, alpha);
            // The realtime wait keeps the pulse running while timeScale is 0, and each step adds a
            // fixed 0.07 s.
            yield return new WaitForSecondsRealtime(0.07f);
            time += 0.07f;
        }

    }

}

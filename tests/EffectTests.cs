using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : SceneTest
{
    [Fact]
    public void FadeWaitsThenFadesOverFadeDurationAndGoes()
    {
        GameObject fade = new GameObject("Fade");
        GameObject image = new GameObject("Image", typeof(Image));
        image.transform.SetParent(fade.transform);
        Add<Fade>(fade, "startColor", new Color(1, 0, 0, 1), "fadeDuration", 2f, "initialDelay", 1f);
        Host.Step(50);
        Assert.Equal(1, image.GetComponent<Image>().color.a);
        Host.Step(51);
        Assert.Equal(0.5f, image.GetComponent<Image>().color.a, 2);
        Host.Step(50);
        Assert.True(fade == null);
    }
}

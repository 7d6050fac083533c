/*
 * Checks the visual effects: Fade waits, fades its child Image and removes itself; OutlineAnimator
 * pulses a NicerOutline's alpha on unscaled time; and each ImageEffectBase subclass draws the
 * camera frame through a material carrying its shader and defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class EffectTests : SceneTest
{
    [Fact]
    public void FadeWaitsThenFadesOverFadeDurationAndGoes()
    {
        GameObject fade = new GameObject("Fade");
        GameObject image = new GameObject("Image", typeof(Image));
        image.transform.SetParent(fade.transform);
        Host.Add<Fade>(fade, "startColor", new Color(1, 0, 0, 1), "fadeDuration", 2f, "initialDelay", 1f);
        // The first 50 steps cover the initial delay, so the red start colour stays opaque. The
        // next 51 reach halfway through the fade, for an alpha near 0.5. Then 50 more finish the
        // fade and destroy the Fade object.
        Host.Step(50);
        Assert.Equal(1, image.GetComponent<Image>().color.a);
        Host.Step(51);
        Assert.Equal(0.5f, image.GetComponent<Image>().color.a, 2);
        Host.Step(50);
        Assert.True(fade == null);
    }

    [Fact]
    public void OutlineAlphaPulsesEveryTwoSecondsOfRealTimeAlsoWhilePaused()
    {
        NicerOutline outline = new GameObject("Outline", typeof(NicerOutline), typeof(OutlineAnimator)).GetComponent<NicerOutline>();
        // With time scale at zero only unscaled time advances, so any pulse seen here comes from
        // real time.
        Time.timeScale = 0;
        Host.Step(15, 0.07f);
        Assert.InRange(outline.effectColor.a, 0.9f, 1);
        Host.Step(14, 0.07f);
        Assert.InRange(outline.effectColor.a, 0, 0.1f);
    }

    /// <summary>
    /// Adds the effect to a new camera, renders one step and returns the material the frame was
    /// drawn with, failing if nothing was drawn.
    /// </summary>
    static Material Draw<T>(Shader shader) where T : ImageEffectBase
    {
        new GameObject("Camera", typeof(Camera)).AddComponent<T>().shader = shader;
        Host.Step();
        Assert.NotNull(Host.Frame.drawnFrom);
        return Host.Frame.drawnWith;
    }

    [Fact]
    public void SepiaToneDrawsTheFrameThroughItsMaterial()
    {
        Shader shader = new Shader();
        Assert.Same(shader, Draw<SepiaToneEffect>(shader).shader);
    }

    [Fact]
    public void TwirlDrawsTheFrameWithItsAngleCenterAndRadius()
    {
        Material material = Draw<TwirlEffect>(new Shader());
        Assert.Equal(50, material.GetFloat("_Angle"));
        Assert.Equal(new Vector2(0.5f, 0.5f), material.GetVector("_Center"));
        Assert.Equal(new Vector2(0.3f, 0.3f), material.GetVector("_Radius"));
    }

    [Fact]
    public void VortexDrawsTheFrameWithItsOwnDefaults()
    {
        Material material = Draw<VortexEffect>(new Shader());
        Assert.Equal(new Vector2(0.4f, 0.4f), material.GetVector("_Radius"));
    }
}

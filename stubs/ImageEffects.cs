// Stand-in for Unity's Standard Assets image effects (ImageEffectBase, ImageEffects): the effect's
// material made from its shader, and the distortion values set on it before the frame is blitted.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;

    Material _material;

    protected Material material
    {
        get
        {
            if (_material == null)
                _material = new Material(shader);
            return _material;
        }
    }
}

public static class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetFloat("_Angle", angle);
        material.SetVector("_Center", center);
        material.SetVector("_Radius", radius);
        Graphics.Blit(source, destination, material);
    }
}

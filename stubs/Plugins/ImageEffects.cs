// Stand-in for Unity's standard-assets image effects (ImageEffectBase and ImageEffects): the effects
// get a material from their shader, and RenderDistortion sets the material's values and blits. The
// renderer is not rebuilt, so nothing is drawn.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material effectMaterial;

    protected Material material
    {
        get { return effectMaterial ?? (effectMaterial = new Material(shader)); }
    }
}

public static class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
        material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
        Graphics.Blit(source, destination, material);
    }
}

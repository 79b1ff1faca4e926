// Stand-ins for the Unity standard-asset image effects (ImageEffectBase, Vignetting, GlowEffect,
// Fisheye, FastBloom, GrayscaleEffect): they keep their fields and draw nothing.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material effectMaterial;
    protected Material material => effectMaterial ?? (effectMaterial = new Material(shader));
    /// <summary>Releases the effect's material; the next use makes it again.</summary>
    protected virtual void OnDisable() { Destroy(effectMaterial); effectMaterial = null; }
}

public class Vignetting : MonoBehaviour
{
    public float vignetteIntensity = 0.375f, chromaticAberrationIntensity, blurVignette;
}

public class GlowEffect : MonoBehaviour
{
    public Color glowTint = new Color(0.4f, 0.4f, 0.4f, 0);
}

public class Fisheye : MonoBehaviour
{
    public float intensity;
}

public class FastBloom : MonoBehaviour
{
    public float intensity = 0.75f;
}

public class GrayscaleEffect : ImageEffectBase
{
    public float rampOffset;
}

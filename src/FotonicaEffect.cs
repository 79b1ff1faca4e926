/*
 * Post-processes the camera image with one of several shader passes chosen by the mode field.
 * Start builds three materials, two from the assigned shaders and one from the "Diffuse" shader.
 * Each frame, OnRenderImage copies the fields for the current mode into one material and blits
 * source to destination through it. All modes except FlatMode first write the edge-light values
 * into an externally assigned material. GoldMode, AberrationMode and EdgeWithFishEye share the
 * fish-eye material, and each sets the same eight properties on it, so switching between them
 * leaves none of those values stale.
 */
using System;
using UnityEngine;

[AddComponentMenu("Image Effects/Fotonica")]
public class FotonicaEffect : ImageEffectBase
{
	public enum enMode
	{
		EdgeOnly,
		EdgeWithFishEye,
		FancyGoldMode,
		GoldMode,
		AberrationMode,
		FlatMode
	}

	/// <summary>
	/// Read each frame, so changing it at runtime switches the pass on the next rendered frame.
	/// </summary>
	public FotonicaEffect.enMode mode;

	/// <summary>
	/// Used as the edge threshold by both GoldMode and FancyGoldMode; EdgeOnly and EdgeWithFishEye
	/// use the separate threshold field.
	/// </summary>
	public float goldModeThreshold;

	public float aberrationModeThreshold;

	public Color shadedSceneColor;

	public Color flatModeSceneColor;

	public Color flatModeGoldColor;

	public float warpIntensity;

	public Color goldModeColor;

	public Color aberrationColor1;

	public Color aberrationColor2;

	public Color innerFlareColor;

	public Color outerFlareColor;

	/// <summary>
	/// Not blitted here; this component only writes _EdgeLightDirection and _EdgeLightFrequency
	/// into it, every frame in every mode but FlatMode.
	/// </summary>
	public Material renderDataForFotonicaEffectMaterial;

	public Vector3 edgeLightDirection;

	public float edgeLightFrequency;

	private Material fotonicaWithFishEyeMaterial;

	public Shader fotonicaWithFishEyeShader;

	private Material fotonicaGoldMaterial;

	public Shader fotonicaGoldShader;

	private Material flatMaterial;

	/// <summary>
	/// Shared by EdgeOnly and EdgeWithFishEye.
	/// </summary>
	public float threshold = 0.03f;

	/// <summary>
	/// NonSerialized fields are not saved with the scene, so they always start from these
	/// initializer values and cannot be set in the inspector.
	/// </summary>
	[NonSerialized]
	public float outerColorThreshold = 12f;

	public Color lineColor = Color.white;

	public Color outerLineColor = Color.white;

	public Color backgroundColor = Color.black;

	[NonSerialized]
	public Color outerLineGoldColor = new Color(0.8823f,0.7019f,0.3803f,1f);

	[NonSerialized]
	public float aberrationWarp1 = 1.5f;

	[NonSerialized]
	public float aberrationWarp2 = 1.45f;

	protected void Start()
	{
		this.fotonicaWithFishEyeMaterial = new Material(this.fotonicaWithFishEyeShader);
		this.fotonicaGoldMaterial = new Material(this.fotonicaGoldShader);
		this.flatMaterial = new Material(Shader.Find("Diffuse"));

		// Only a stored value of exactly 1 swaps in lighter gold colors. This runs once in Start
		// and overrides any inspector value of goldModeColor, so a later change to the preference
		// has no effect until the component starts again.
		if (PlayerPrefs.GetInt("BloomDisable") == 1)
		{
			goldModeColor = new Color(0.9843f,0.9607f,0.7764f,1f);
			outerLineGoldColor = new Color(0.9529f,0.8588f,0.5098f,1f);
		}
	}

	/// <summary>The materials made in Start are kept while disabled, for the next enable, and released here.</summary>
	protected void OnDestroy()
	{
		Destroy(this.fotonicaWithFishEyeMaterial);
		Destroy(this.fotonicaGoldMaterial);
		Destroy(this.flatMaterial);
	}

	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if (this.mode == FotonicaEffect.enMode.FlatMode)
		{
			Graphics.Blit(source, destination, this.flatMaterial);
		}
		else
		{
			// Written before the mode branch, so it applies to every non-flat mode.
			this.renderDataForFotonicaEffectMaterial.SetVector("_EdgeLightDirection", this.edgeLightDirection);
			this.renderDataForFotonicaEffectMaterial.SetFloat("_EdgeLightFrequency", this.edgeLightFrequency);
			// Rebuilds the gold material if it has been destroyed or was never made; the fish-eye
			// material gets no such check.
			if (!this.fotonicaGoldMaterial)
			{
				this.fotonicaGoldMaterial = new Material(this.fotonicaGoldShader);
			}
			if (this.mode == FotonicaEffect.enMode.GoldMode)
			{
				this.fotonicaWithFishEyeMaterial.SetColor("_LineColor", this.goldModeColor);
				this.fotonicaWithFishEyeMaterial.SetColor("_OuterLineColor", this.outerLineGoldColor);
				this.fotonicaWithFishEyeMaterial.SetColor("_BackgroundColor", this.backgroundColor);
				// GoldMode and EdgeWithFishEye set this to 1, while AberrationMode sets it to 0.
				this.fotonicaWithFishEyeMaterial.SetFloat("_InvertWarp", 1f);
				this.fotonicaWithFishEyeMaterial.SetFloat("_Treshold", this.goldModeThreshold);
				this.fotonicaWithFishEyeMaterial.SetFloat("_OuterColorThreshold", this.outerColorThreshold);
				this.fotonicaWithFishEyeMaterial.SetFloat("_WarpIntensity", this.warpIntensity);
				this.fotonicaWithFishEyeMaterial.SetColor("_ShadedSceneColor", this.shadedSceneColor);
				Graphics.Blit(source, destination, this.fotonicaWithFishEyeMaterial);
			}
			else if (this.mode == FotonicaEffect.enMode.FancyGoldMode)
			{
				this.fotonicaGoldMaterial.SetColor("_LineColor", this.goldModeColor);
				this.fotonicaGoldMaterial.SetColor("_OuterLineColor", this.outerLineGoldColor);
				this.fotonicaGoldMaterial.SetColor("_BackgroundColor", this.backgroundColor);
				this.fotonicaGoldMaterial.SetFloat("_Treshold", this.goldModeThreshold);
				this.fotonicaGoldMaterial.SetFloat("_OuterColorThreshold", this.outerColorThreshold);
				this.fotonicaGoldMaterial.SetColor("_ShadedSceneColor", this.shadedSceneColor);
				this.fotonicaGoldMaterial.SetColor("_InnerFlareColor", this.innerFlareColor);
				this.fotonicaGoldMaterial.SetColor("_OuterFlareColor", this.outerFlareColor);
				Graphics.Blit(source, destination, this.fotonicaGoldMaterial);
			}
			else if (this.mode == FotonicaEffect.enMode.AberrationMode)
			{
				Color color;
				// Alternates by frame: even frames use aberrationColor1 with warp 1.5, odd frames
				// use aberrationColor2 with warp 1.45. The public warpIntensity field is
				// overwritten too, so after leaving this mode GoldMode and EdgeWithFishEye keep
				// the last value written here.
				if (Time.frameCount % 2 == 0)
				{
					color = this.aberrationColor1;
					this.warpIntensity = this.aberrationWarp1;
				}
				else
				{
					color = this.aberrationColor2;
					this.warpIntensity = this.aberrationWarp2;
				}
				this.fotonicaWithFishEyeMaterial.SetColor("_LineColor", this.lineColor);
				this.fotonicaWithFishEyeMaterial.SetColor("_OuterLineColor", color);
				this.fotonicaWithFishEyeMaterial.SetColor("_BackgroundColor", this.backgroundColor);
				this.fotonicaWithFishEyeMaterial.SetFloat("_InvertWarp", 0f);
				this.fotonicaWithFishEyeMaterial.SetFloat("_Treshold", this.aberrationModeThreshold);
				this.fotonicaWithFishEyeMaterial.SetFloat("_OuterColorThreshold", this.outerColorThreshold);
				this.fotonicaWithFishEyeMaterial.SetFloat("_WarpIntensity", this.warpIntensity);
				// AberrationMode and EdgeWithFishEye both pass black here instead of
				// shadedSceneColor.
				this.fotonicaWithFishEyeMaterial.SetColor("_ShadedSceneColor", new Color(0f, 0f, 0f));
				Graphics.Blit(source, destination, this.fotonicaWithFishEyeMaterial);
			}
			else if (this.mode == FotonicaEffect.enMode.EdgeWithFishEye)
			{
				this.fotonicaWithFishEyeMaterial.SetColor("_LineColor", this.lineColor);
				this.fotonicaWithFishEyeMaterial.SetColor("_OuterLineColor", this.outerLineColor);
				this.fotonicaWithFishEyeMaterial.SetColor("_BackgroundColor", this.backgroundColor);
				this.fotonicaWithFishEyeMaterial.SetFloat("_Treshold", this.threshold);
				this.fotonicaWithFishEyeMaterial.SetFloat("_InvertWarp", 1f);
				this.fotonicaWithFishEyeMaterial.SetFloat("_OuterColorThreshold", this.outerColorThreshold);
				this.fotonicaWithFishEyeMaterial.SetFloat("_WarpIntensity", this.warpIntensity);
				this.fotonicaWithFishEyeMaterial.SetColor("_ShadedSceneColor", new Color(0f, 0f, 0f));
				Graphics.Blit(source, destination, this.fotonicaWithFishEyeMaterial);
			}
			else
			{
				// Reached for EdgeOnly and any mode not matched above; it uses the base class's
				// material and sets only three properties.
				this.material.SetColor("_LineColor", this.lineColor);
				this.material.SetColor("_BackgroundColor", this.backgroundColor);
				this.material.SetFloat("_Treshold", this.threshold);
				Graphics.Blit(source, destination, this.material);
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes the sepia tone show in the editor without entering Play mode.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Sepia Tone")]
public class SepiaToneEffect : ImageEffectBase
{


	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination){
		

		// The whole frame goes through the inherited material in a single pass.
		Graphics.Blit (source, destination, material);

	}
}

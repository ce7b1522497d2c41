/*
 * Grayscale camera post-effect: each rendered frame passes the ramp texture and offset to the base
 * material, then blits through it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GrayscaleEffect : ImageEffectBase {
	public Texture textureRamp;
	public float rampOffset;

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetTexture("_RampTex", textureRamp);
		material.SetFloat("_RampOffset", rampOffset);
		Graphics.Blit (source, destination, material);
	}
}

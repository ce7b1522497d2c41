/*
 * Applies a radial blur to a camera's rendered image: each frame it checks the shader and
 * material, passes the blur radius and sun position to the material, and blits through it, or
 * copies the image unchanged when unsupported.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class RadialBlur : PostEffectsBase
{
    public float _BlurRadiusX = 0.01F;
    public float _BlurRadiusY = 0.01F;
    public float _SunPositionX = 0.5F;
    public float _SunPositionY = 0.5F;

    public Shader mShader ;
    private Material mMaterial ;

    public override bool CheckResources()
    {
        CheckSupport(false);

        mMaterial = CheckShaderAndCreateMaterial(mShader, mMaterial);
        if (!isSupported)
            ReportAutoDisable();
        return isSupported;
    }

    public override void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // A plain Blit keeps the destination filled even when the effect cannot run.
        if (CheckResources() == false)
        {
            Graphics.Blit(source, destination);
        }
        else
        {
            // Only x and y carry values; z and w are zero because SetVector takes a Vector4.
            mMaterial.SetVector("_BlurRadius4", new Vector4(_BlurRadiusX, _BlurRadiusY, 0.0F, 0.0F));
            mMaterial.SetVector("_SunPosition", new Vector4(_SunPositionX, _SunPositionY, 0.0F, 0.0F));

            Graphics.Blit(source, destination, mMaterial);
        }
    }

    public override void Main()
    {
    }
}

// Stand-in for what Unity's standard assets ship: PostEffectsBase (global namespace), the base
// of the image effects. The stand-in renders nothing but answers support checks as a device
// with image effects would: supported, with a material made from the given shader.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
    public bool isSupported = true;

    public virtual bool CheckResources()
    {
        Debug.LogWarning("CheckResources () for " + ToString() + " should be overwritten.");
        return isSupported;
    }

    public virtual void Start() => CheckResources();

    public virtual void OnEnable() => isSupported = true;

    public virtual void OnRenderImage(RenderTexture source, RenderTexture destination) => Graphics.Blit(source, destination);

    // The entry point the UnityScript compiler gives every script class.
    public virtual void Main() { }

    public virtual Material CheckShaderAndCreateMaterial(Shader s, Material m2Create)
    {
        if (s == null)
        {
            Debug.Log("Missing shader in " + ToString());
            enabled = false;
            return null;
        }
        if (s.isSupported && m2Create != null && m2Create.shader == s) return m2Create;
        if (!s.isSupported)
        {
            NotSupported();
            Debug.Log("The shader " + s.ToString() + " on effect " + ToString() + " is not supported on this platform!");
            return null;
        }
        m2Create = new Material(s);
        m2Create.hideFlags = HideFlags.DontSave;
        return m2Create;
    }

    public virtual bool CheckSupport() => CheckSupport(false);

    public virtual bool CheckSupport(bool needDepth)
    {
        isSupported = true;
        return true;
    }

    public virtual void ReportAutoDisable()
    {
        Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
    }

    public virtual void NotSupported()
    {
        enabled = false;
        isSupported = false;
    }
}

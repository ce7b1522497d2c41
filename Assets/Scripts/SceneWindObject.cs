/*
 * Wraps one particle GameObject so SceneWind can set its wind force and destroy it. Once Destroy
 * runs, IsDestroyed reports true, and SceneWind's Update drops the wrapper.
 */
using UnityEngine;

public class SceneWindObject
{
    private GameObject _particle;
    private bool _isDestroy; 

    public SceneWindObject(GameObject iObj)
    {
        _particle = iObj;
    }
    public virtual bool IsDestroyed()
    {
        return _isDestroy;
    }

    public virtual void Destroy()
    {
        _isDestroy = true;
        if (_particle)
        {
            GameObject.Destroy(_particle);
            _particle = null;
        }
    }

    public virtual void SetWindForce(Vector3 targetDir)
    {
        if (_particle == null)
            return;
        // The true argument includes inactive children, so every ParticleAnimator under the object
        // gets the new force.
        object[] components = _particle.transform.GetComponentsInChildren(typeof(ParticleAnimator), true);
        for (int i = 0; i < components.Length; i++)
        {
            ParticleAnimator particleaniamtor = components[i] as ParticleAnimator;
            if (particleaniamtor)
            {
                particleaniamtor.force = targetDir;
            }
        }
    }
    /// <summary>
    /// Does nothing here; SceneWind calls it on targets it finds destroyed and on those it destroys
    /// itself.
    /// </summary>
    public virtual void Cleanup()
    {
    }

}

/*
 * Spins the loading wheel in steps: every third Update it turns 30 degrees further about its local
 * z axis. The spin speed therefore depends on the frame rate.
 */
using UnityEngine;

[System.Serializable]
public class MonoLoadingWheel : MonoBehaviour
{
  private int _frameCount;

  public MonoLoadingWheel()
  {
  }

  [System.NonSerialized]
  private static int RotationStep = 30;
  [System.NonSerialized]
  private static int FrameInterval = 3;

  public virtual void Awake()
  {
  }

  public virtual void Start() => this._frameCount = 0;

  public virtual void Update()
  {
    // The counter is incremented before the check. Frames 1 and 2 return early, and on frame 3 the
    // counter resets to 0 and the wheel turns.
    if (++this._frameCount != MonoLoadingWheel.FrameInterval)
      return;
    this._frameCount = 0;
    // The step is added to the current z angle. For example, 90 degrees becomes 120.
    float angle = ((Component) this).transform.localEulerAngles.z + (float) MonoLoadingWheel.RotationStep;
    Vector3 localEulerAngles = ((Component) this).transform.localEulerAngles;
    localEulerAngles.z = angle;
    ((Component) this).transform.localEulerAngles = localEulerAngles;
  }
}

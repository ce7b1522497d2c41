/*
 * Static helpers for a single loading spinner identified by the LoadingWheel tag. ShowAt creates
 * the spinner from the asset bundle if none exists and moves it, Hide destroys it, and IsVisible
 * reports whether one exists. The prefab must carry that tag, because every lookup after creation
 * goes by tag.
 */
using UnityEngine;

[System.Serializable]
public class LoadingWheel
{
  public LoadingWheel()
  {
  }

  public static void Show()
  {
    LoadingWheel.ShowAt(0.0f, 0.0f);
  }

  public static void ShowAt(float x, float y)
  {
    // A new wheel is created only when none is tagged. Repeated Show calls reuse the existing one
    // and only move it.
    if (!(bool) (Object) GameObject.FindWithTag("LoadingWheel"))
      ((Object) (GameObject) Object.Instantiate((Object) (AssetBundleDataV2.LoadAsset(CommonMenuUIData.LoadingWheelPath) as GameObject)))
        .name = "LoadingWheel";
    GameObject gameObject = GameObject.FindWithTag("LoadingWheel");
    if (!((Object) gameObject != (Object) null))
      return;
    // Only x and y are replaced, and z is kept. For example, ShowAt(2, -1) on a wheel at (5, 5,
    // 10) leaves it at (2, -1, 10).
    Vector3 position = gameObject.transform.position;
    position.x = x;
    gameObject.transform.position = position;
    position = gameObject.transform.position;
    position.y = y;
    gameObject.transform.position = position;
  }

  public static void Hide()
  {
    GameObject gameObject = GameObject.FindWithTag("LoadingWheel");
    // Does nothing when no wheel exists, so calling Hide twice is harmless.
    if (!((Object) gameObject != (Object) null))
      return;
    Object.Destroy((Object) gameObject);
  }

  public static bool IsVisible()
  {
    return (Object) GameObject.FindWithTag("LoadingWheel") != (Object) null;
  }
}

using UnityEngine;

/// <summary>
/// Names one UI panel. ShowTween scales every panel of that name in from zero, HideTween scales it
/// out and then switches it off, SetTweenHide switches it off at once. The tweens run on unscaled
/// time, so they still play while the game is paused (TimeManager.scale 0).
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public float duration = 0.3f;
    public bool isShow;
    float progress;

    void Update()
    {
        progress = Mathf.Clamp01(progress + (isShow ? 1 : -1) * Time.unscaledDeltaTime / duration);
        transform.localScale = Vector3.one * progress;
        if (!isShow && progress == 0)
        {
            gameObject.SetActive(false);
        }
    }

    // Inactive panels too, so a panel switched on just before is found.
    static UITween[] Find(string name)
    {
        return Resources.FindObjectsOfTypeAll<UITween>().Where(t => t.tweenName == name).ToArray();
    }

    public static void ShowTween(string name)
    {
        Debug.Log("[ui] show " + name);
        foreach (UITween t in Find(name))
        {
            t.isShow = true;
            t.gameObject.SetActive(true);
        }
    }

    public static void HideTween(string name)
    {
        Debug.Log("[ui] hide " + name);
        foreach (UITween t in Find(name))
        {
            t.isShow = false;
        }
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween t in Find(name))
        {
            t.isShow = false;
            t.progress = 0;
            t.gameObject.SetActive(false);
        }
    }
}

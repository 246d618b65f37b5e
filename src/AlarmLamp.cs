/*
 * Tweens the lens flare's color to red over 0.3 seconds with sine easing, then loops back and
 * forth forever.
 */
using DG.Tweening;
using UnityEngine;

public class AlarmLamp : MonoBehaviour
{
    public LensFlare light;

    // Use this for initialization
    void Start()
    {
        DOTween.To(() => light.color, x => light.color = x, Color.red, 0.3f)
            .SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }
}

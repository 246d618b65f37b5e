/*
 * Cycles this renderer's own material through half-brightness red, green and yellow, 0.3 s each,
 * looping forever at a linear ease.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour {
    Material mat;
	// Use this for initialization
	void Start () {
        mat = GetComponent<Renderer>().material;

        var seq = DOTween.Sequence();

        seq.Append(mat.DOColor(Color.red*0.5f, 0.3f))
            .Append(mat.DOColor(Color.green * 0.5f, 0.3f))
            .Append(mat.DOColor(Color.yellow * 0.5f, 0.3f)).SetLoops(-1).SetEase(Ease.Linear);
        
	}
}

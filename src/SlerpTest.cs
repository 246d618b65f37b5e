using UnityEngine;
using DG.Tweening;
public class SlerpTest : MonoBehaviour {
    public Transform rise;
    public Transform set;
    public Transform mid;
    float startime;
    public float times = 10;
	// Use this for initialization
	void Start () {
        startime = Time.time;//开始时间
	}

    // Update is called once per frame
    void Update()
    {
        Vector3 start = rise.position - mid.position;
        Vector3 end = set.position - mid.position;

        // This goes from 0 to 1 over times seconds, e.g. 0.5 after 5 s when times is 10. Slerp
        // clamps values above 1, so the object stops at end.
        float allTime = (Time.time - startime) / times;
        transform.position = Vector3.Slerp(start, end, allTime) + mid.position;
    }


}

using UnityEngine;

/// <summary>
/// Follows target from one of its camera points, easing toward the point and looking at target.
/// The first point is used until ChangeCameraByName picks another.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public Transform[] cameraList;
    public float damping = 5;
    Transform cameraPoint;

    public void ChangeCameraByName(string cameraName)
    {
        cameraPoint = cameraList.FirstOrDefault(c => c.name == cameraName);
    }

    void LateUpdate()
    {
        if (target == null || cameraList == null || cameraList.Length == 0)
        {
            return;
        }
        Transform point = cameraPoint == null ? cameraList[0] : cameraPoint;
        transform.position = Vector3.Lerp(transform.position, point.position, damping * Time.deltaTime);
        transform.forward = target.position - transform.position;
    }
}

using UnityEngine;

/// <summary>
/// Points at lookTarget every frame, in the colour set by ChangeColor.
/// </summary>
public class MissionArrow : MonoBehaviour
{
    public Transform lookTarget;

    void Update()
    {
        if (lookTarget != null)
        {
            transform.forward = lookTarget.position - transform.position;
        }
    }

    public void ChangeColor(Color color)
    {
        GetComponent<Renderer>().material.color = color;
    }
}

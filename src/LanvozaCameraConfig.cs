using UnityEngine;

/// <summary>
/// The car's camera points; each is named as in the rule's cameraList.
/// </summary>
public class LanvozaCameraConfig : MonoBehaviour
{
    public Transform[] cameraList;
}

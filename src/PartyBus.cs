using UnityEngine;

/// <summary>
/// Switches the car controller's top speed, slow while ploughing.
/// </summary>
public class PartyBus : MonoBehaviour
{
    public float lowSpeed = 30;
    public float highSpeed = 100;

    public void ChangeToLowSpeed()
    {
        GetComponent<RCCCarControllerV2>().maxspeed = lowSpeed;
    }

    public void ChangeToHighSpeed()
    {
        GetComponent<RCCCarControllerV2>().maxspeed = highSpeed;
    }
}

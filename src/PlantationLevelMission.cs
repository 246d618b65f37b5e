using UnityEngine;

public class PlantationLevelMission : MonoBehaviour
{
    // How much of the field is ploughed, 0 to 100.
    public float missionOffsetFinishPercent;
}

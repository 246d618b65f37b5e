using UnityEngine;

/// <summary>
/// The level's targets: the main one is the parking zone, the others a list set in the scene.
/// </summary>
public class InGameMission : MonoBehaviour
{
    public List<Transform> otherTargets = new List<Transform>();
    public Main.LevelData levelData;

    public void InitData(Main.LevelData data)
    {
        levelData = data;
    }

    /// <summary>
    /// The parking zone, or with other the nearest active other target; null when there is none.
    /// </summary>
    public Transform GetNearestTarget(Transform from, bool other)
    {
        if (!other)
        {
            CarParkTrigger zone = FindObjectOfType<CarParkTrigger>();
            return zone == null ? null : zone.transform;
        }
        return otherTargets.Where(t => t != null && t.gameObject.activeInHierarchy)
            .OrderBy(t => Vector3.Distance(t.position, from.position)).FirstOrDefault();
    }
}

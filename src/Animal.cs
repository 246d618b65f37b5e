/// <summary>
/// The animals, each a prefab of the same name under Resources animalprefab/.
/// </summary>
public enum Animal
{
    Cow,
    Pig,
}

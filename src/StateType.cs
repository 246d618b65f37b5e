/// <summary>
/// Three states; as integers, Start is 0, InGame 1 and Hurt 2.
/// </summary>
public enum StateType
{
    Start,
    InGame,
    Hurt,
}
